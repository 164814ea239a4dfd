using System.Collections.Generic;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// What is shown as a replay battle's hole starts: which hole of the set it is and who plays it.
/// </summary>
public class ReplayBattleHoleSetStartInfoUI : MonoBehaviour
{
	[SerializeField] private UILabel holeCountLabel;
	[SerializeField] private UILabel playerNameLabel;
	[SerializeField] private UILabel enemyNameLabel;

	public void SetHoleSetStartInfo(CharacterHoleInfo holeInfo, List<GolfPlayer> playerList)
	{
		holeCountLabel.text = string.Format("{0}/{1}", holeInfo.CurrentHoleSetIndex + 1, holeInfo.GetHoleCount());
		playerNameLabel.text = playerList.Find(p => !p.IsReplay).CharacterInfo.Name;
		var enemy = playerList.Find(p => p.IsReplay);
		enemyNameLabel.text = enemy == null ? string.Empty : enemy.CharacterInfo.Name;
	}
}
