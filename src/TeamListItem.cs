using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// One team in the other-teams list: its name and comment, whether it takes members at once, and
/// the join button, or the cancel button when the player's request to it is pending.
/// </summary>
public class TeamListItem : MonoBehaviour
{
	[SerializeField] UILabel teamNameLabel = null;
	[SerializeField] UILabel teamCommentLabel = null;
	[SerializeField] GameObject autoApproveMark = null;
	[SerializeField] GameObject joinButton = null;
	[SerializeField] GameObject cancelButton = null;

	GuildInfo team;

	public void SetTeamInfo(GuildInfo team, bool requesting)
	{
		this.team = team;
		teamNameLabel.text = team.Name;
		teamCommentLabel.text = team.Comment;
		autoApproveMark.SetActive(team.AutoApprove);
		joinButton.SetActive(!requesting);
		cancelButton.SetActive(requesting);
	}

	void OnJoinTeam()
	{
		NGUITools.FindInParents<OtherTeamPanel>(gameObject).OnJoinTeam(team);
	}

	void OnCancel()
	{
		NGUITools.FindInParents<OtherTeamPanel>(gameObject).OnCancel();
	}
}
