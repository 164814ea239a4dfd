using Eagle;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using UnityEngine;

/// <summary>
/// The player's own team: its name, comment and members. The master's rows of the other members
/// carry the manage button, and the master may edit the team; the request list is set up for the
/// team once the player's role is known.
/// </summary>
public class TeamInformationPanel : MonoBehaviour
{
	[SerializeField] UILabel teamNameLabel = null;
	[SerializeField] UILabel teamCommentLabel = null;
	[SerializeField] GameObject editButton = null;
	[SerializeField] UITable memberTable = null;
	[SerializeField] GameObject memberPrefab = null;
	[SerializeField] GameObject managedMemberPrefab = null;
	[SerializeField] TeamManagementDialog managementDialog = null;
	[SerializeField] TeamMemberManagementDialog memberManagementDialog = null;
	[SerializeField] RequestListPanel requestListPanel = null;

	GuildInfo guildInfo;

	void Start()
	{
		// A player in no team is shown the other teams instead.
		if (!WebAPIManager.GetInstance().CharacterInfo.GuildId.HasValue)
		{
			SceneSelector.CloseNowLoading();
			NGUITools.FindInParents<TeamMainPanel>(gameObject).SwitchMode(TeamUIMode.OTHER);
			return;
		}
		GetGuildInfo();
		GetMemberList();
	}

	/// <summary>
	/// The team just joined, created or edited is kept, so it is fetched only when it is not.
	/// </summary>
	void GetGuildInfo()
	{
		var manager = WebAPIManager.GetInstance();
		var guildId = manager.CharacterInfo.GuildId.Value;
		var cached = GuildInfo.GetCachedGuildInfo(guildId);
		if (cached != null)
		{
			UpdateGuildInfo(cached);
			return;
		}
		var task = manager.WebAPI.Interface.GetGuildInfoAsync(guildId)
			.OnComplete(t =>
			{
				if (t.IsCompleted)
				{
					UpdateGuildInfo(t.Result.GuildInfo);
				}
			});
		manager.WebAPI.StartTask(task, GetGuildInfo);
	}

	public void UpdateGuildInfo(GuildInfo info)
	{
		guildInfo = info;
		GuildInfo.ForceUpdateGuildInfo(info);
		teamNameLabel.text = info.Name;
		teamCommentLabel.text = info.Comment;
	}

	/// <summary>
	/// Lists the members anew. The player's own row gives the player's role, which a hand-over of
	/// the master changes.
	/// </summary>
	public void GetMemberList()
	{
		var manager = WebAPIManager.GetInstance();
		var task = manager.WebAPI.Interface.ListGuildMembersAsync(manager.CharacterInfo.GuildId.Value)
			.OnComplete(t =>
			{
				if (!t.IsCompleted)
				{
					return;
				}
				SceneSelector.CloseNowLoading();
				var self = t.Result.GuildMembers.Find(m => m.Id == manager.CharacterInfo.Id);
				if (self != null)
				{
					manager.CharacterInfo.GuildMembershipType = self.GuildMembershipType;
				}
				var isMaster = manager.CharacterInfo.GuildMembershipType == (int)GUILD_MEMBERSHIP_TYPE.MASTER;
				editButton.SetActive(isMaster);

				foreach (Transform child in memberTable.children)
				{
					NGUITools.Destroy(child.gameObject);
				}
				for (int i = 0; i < t.Result.GuildMembers.Count; i++)
				{
					var go = NGUITools.AddChild(memberTable.gameObject, isMaster ? managedMemberPrefab : memberPrefab);
					go.name = string.Format("{0:000} - Team Member", i);
					var member = go.GetComponent<TeamMember>();
					member.teamInformationPanel = this;
					member.SetCharacter(t.Result.GuildMembers[i]);
				}
				memberTable.Reposition();

				requestListPanel.CurrentGuildId = manager.CharacterInfo.GuildId.Value;
				requestListPanel.SetupRequestPanel();
			});
		manager.WebAPI.StartTask(task, GetMemberList);
	}

	void OnClickEditButton()
	{
		managementDialog.TeamInformationPanel = this;
		managementDialog.Info = guildInfo;
		managementDialog.gameObject.SetActive(true);
	}

	public void OnClickManageButton(CharacterInfo characterInfo)
	{
		memberManagementDialog.TeamInformationPanel = this;
		memberManagementDialog.CharacterInfo = characterInfo;
		memberManagementDialog.gameObject.SetActive(true);
	}
}
