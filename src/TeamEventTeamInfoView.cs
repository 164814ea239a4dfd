/*
 * Fills two labels from the TeamEventHUD above it: the team rank, with 0 shown as "-", and the
 * team's total points, using the parent found once in Awake.
 */
using UnityEngine;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using Eagle;

public class TeamEventTeamInfoView : MonoBehaviour {

	[SerializeField]
	private UILabel fixedTepLabel;

	[SerializeField]
	private UILabel rankingLabel;

	TeamEventHUD parent;

	private void Awake()
	{
		parent = NGUITools.FindInParents<TeamEventHUD>(gameObject);
	}
	
	public void UpdateInfo()
	{
		if(parent.TeamRank.Rank == 0){
			rankingLabel.text = "-";
		} else {
			rankingLabel.text = parent.TeamRank.Rank.ToString();
		}

		fixedTepLabel.text = parent.TeamScore.TotalTep.ToString();
	}
}
