using UnityEngine;

/// <summary>
/// One side of a battle's player panel: the name, the total score of the holes before, the stroke
/// being played, and the mark of whose shot it is.
/// </summary>
public class GolfPlayerInfo : MonoBehaviour
{
	[SerializeField] private UILabel nameLabel;
	[SerializeField] private UILabel totalScoreLabel;
	[SerializeField] private UILabel strokeLabel;
	[SerializeField] private GameObject shotCurrentIcon;

	public void SetPlayerInfo(GolfPlayer player, int totalScore)
	{
		nameLabel.text = player.CharacterInfo.Name;
		totalScoreLabel.text = totalScore.ToString("+0;-0;0");
	}

	public void UpdateStrokeCount(int strokeCount)
	{
		strokeLabel.text = strokeCount.ToString();
	}

	public void ShowShotCurrentIcon(bool show)
	{
		shotCurrentIcon.SetActive(show);
	}
}
