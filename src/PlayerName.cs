using UnityEngine;

/// <summary>
/// The player's name and the stroke being played, with the strokes a trial stage allows.
/// </summary>
public class PlayerName : MonoBehaviour
{
	[SerializeField] private UILabel nameLabel;
	[SerializeField] private UILabel strokeLabel;
	[SerializeField] private UILabel strokeLimitLabel;

	public void SetPlayerInfo(GolfPlayer player)
	{
		nameLabel.text = player.CharacterInfo.Name;
	}

	public void UpdateStrokeCount(int strokeCount)
	{
		strokeLabel.text = strokeCount.ToString();
	}

	public void SetTrialStageStrokeCount(int strokeCount)
	{
		strokeLimitLabel.text = "/" + strokeCount;
	}
}
