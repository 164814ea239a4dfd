using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// What is shown as a single play hole starts: its distance and the player's best score there.
/// </summary>
public class SinglePlayHoleSetStartInfoUI : MonoBehaviour
{
	[SerializeField] private UILabel distanceLabel;
	[SerializeField] private UILabel bestScoreLabel;

	public void SetHoleSetStartInfo(CharacterHoleInfo holeInfo)
	{
		distanceLabel.text = holeInfo.GetHoleData().distance + "y";
		bestScoreLabel.text = holeInfo.StrokeRecord.HasValue ? holeInfo.StrokeRecord.Value.ToString() : "-";
	}
}
