/*
 * Label board showing a team event bonus period; clicking it loads the team event scene.
 */
using UnityEngine;
using Eagle;

public class TeamEventBonusTimeBoard : MonoBehaviour
{
	[SerializeField]
	private UILabel timeLabel;

	[SerializeField]
	private string dateFormat;

	[SerializeField]
	private string labelFormat;

	/// <summary>
	/// When already in that scene, the collider is disabled so the board takes no clicks.
	/// </summary>
	private void Start()
	{
		if (SceneSelector.IsTeamEvent())
		{
			this.collider.enabled = false;
		}
	}

	/// <summary>
	/// labelFormat receives the start as {0} and the end as {1}, each formatted with dateFormat.
	/// </summary>
	public void SetInfo(TEAM_EVENT_BONUS_TIME_DATA bonusTime)
	{
		this.timeLabel.text = string.Format(
			this.labelFormat,
			bonusTime.StartAt.ToString(this.dateFormat),
			bonusTime.EndAt.ToString(this.dateFormat));
	}
	
	void OnClick ()
	{
		SceneSelector.LoadTeamEvent();
	}

}
