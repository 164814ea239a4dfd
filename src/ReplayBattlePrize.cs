using System.Collections.Generic;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// What a battle gave: the rank points won or lost and, for a new class, that class's rewards.
/// </summary>
public class ReplayBattlePrize : MonoBehaviour
{
	[SerializeField] private UILabel pointsLabel;
	[SerializeField] private UILabel rewardLabel;

	public void SetInfo(ReplayBattleRewardInfo rewardInfo, PLAYER_RANK_DATA nextRank)
	{
		pointsLabel.text = rewardInfo.RankPoints.ToString("+0;-0;0") + "pt";
		var rewards = new List<string>();
		if (rewardInfo.IsPromoted)
		{
			nextRank.GetRewardData().ForEach(reward => rewards.Add(TextManager.Format("REPLAY_BATTLE_PRIZE_ITEM", reward.GetItemData().name, reward.amount)));
		}
		rewardLabel.text = string.Join("\n", rewards.ToArray());
	}
}
