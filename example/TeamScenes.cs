// The team scenes as their files hold them: the team screen's panels and dialogs wired to each other, the team event's views, and the prefabs they load.
using System;
using Server;
using Solleren.Eagle.Network;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
	public static class TeamScenes
	{
		/// <summary>
		/// The player is the master of the seed's team Eagles, and the seed's team event 1 goes on.
		/// </summary>
		public static void MasterOfEagles(State state)
		{
			Players.JoinTeam(state, "device/player", 9101, (int)GUILD_MEMBERSHIP_TYPE.MASTER);
			HoldTeamEvent(state);
		}

		/// <summary>The seed's team event 1 goes on from yesterday to tomorrow, on course 1.</summary>
		public static void HoldTeamEvent(State state)
		{
			var teamEvent = StandInServer.Obj();
			teamEvent["code"] = 1;
			teamEvent["start_at"] = DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd HH:mm:ss");
			teamEvent["end_at"] = DateTime.Now.AddDays(1).ToString("yyyy/MM/dd HH:mm:ss");
			teamEvent["banner_image"] = "banner_team_event";
			teamEvent["target_course_code"] = 1;
			state.MasterRows("TeamEventTable").Add(teamEvent);
		}

		/// <summary>The chat prefab's message and day rows are prefabs, out of sight; its "new" badge waits hidden.</summary>
		public static void Chat()
		{
			var chat = Resources.Load<GuildChatUI>(GuildChatUI.chatUIPath);
			Prefabs.Hide(chat, "chatDaySeparatorPrefab", "playerMessagePrefab", "othersMessagePrefab", "alertsMessagePrefab");
			((GameObject)Prefabs.Field(chat, "toggleButtonNew")).SetActive(false);
		}

		/// <summary>
		/// The team screen: its own team's panel and the request list refer to each other, the edit
		/// dialog is the HUD's edit window, the request list's button sits on the team's panel; the
		/// dialogs, that button and the windows for a new team start hidden.
		/// </summary>
		public static void Guild(GameObject root)
		{
			var hud = root.GetComponent<TeamHUD>();
			UiCamera(root);
			var main = (TeamMainPanel)Prefabs.Field(hud, "teamMainPanel");
			var info = EngineHost.AddSceneComponent<TeamInformationPanel>((GameObject)Prefabs.Field(main, "teamInfoPanel"));
			var requests = EngineHost.AddSceneComponent<RequestListPanel>((GameObject)Prefabs.Field(main, "requestListPanel"));
			Prefabs.Replace(requests, "teamInformationPanel", info);
			Prefabs.Replace(info, "requestListPanel", requests);
			var requestListButton = (GameObject)Prefabs.Field(requests, "requestListButton");
			requestListButton.transform.parent = info.transform;
			requestListButton.SetActive(false);
			Prefabs.Hide(requests, "requestPrefab");
			Prefabs.Hide(info, "memberPrefab", "managedMemberPrefab");
			// A prefab's row refers to no object of the scene until the panel sets it; only the
			// master's rows have the manage button.
			Prefabs.Part<TeamMember>((GameObject)Prefabs.Field(info, "memberPrefab"), "teamInformationPanel", "manageButton");
			Prefabs.Part<TeamMember>((GameObject)Prefabs.Field(info, "managedMemberPrefab"), "teamInformationPanel");
			Prefabs.Part<TeamMember>((GameObject)Prefabs.Field(requests, "requestPrefab"), "teamInformationPanel", "manageButton");
			Prefabs.Part<RequestCard>((GameObject)Prefabs.Field(requests, "requestPrefab"), "RequestListPanel");
			var edit = (TeamManagementDialog)Prefabs.Field(info, "managementDialog");
			Prefabs.Replace(edit, "TeamInformationPanel", info);
			Prefabs.Replace(hud, "editWindow", edit.gameObject);
			edit.gameObject.SetActive(false);
			((TeamMemberManagementDialog)Prefabs.Field(info, "memberManagementDialog")).gameObject.SetActive(false);
			((GameObject)Prefabs.Field(main, "newTeamPanel")).SetActive(false);
			((GameObject)Prefabs.Field(hud, "newTeamWindow")).SetActive(false);

			// The join dialog lies deeper than the placeholders go: it is filled here.
			var other = (OtherTeamPanel)Prefabs.Field(main, "otherTeamsPanel");
			var dialogObject = ((TeamDialogWindow)Prefabs.Field(other, "teamDialogWindow")).gameObject;
			Object.DestroyImmediate(dialogObject.GetComponent<TeamDialogWindow>());
			var dialog = EngineHost.AddSceneComponent<TeamDialogWindow>(dialogObject);
			Prefabs.Set(other, "teamDialogWindow", dialog);
			Prefabs.Under(dialog, "window", "teamDialogMessageLabel", "teamDialogOKLabel");
			((GameObject)Prefabs.Field(dialog, "window")).SetActive(false);
			Prefabs.Under(other, "teamListPanel", "teamListTable");
			Prefabs.Under(other, "teamCreatePanel", "teamCreateNameLabel", "teamCreateCommentLabel", "teamCreateRecommendedCheckbox", "teamCreateAutoApprovalCheckbox");
			Prefabs.Under(other, "teamConfirmPanel", "teamConfirmNameLabel", "teamConfirmCommentLabel", "teamConfirmRecommendLabel1", "teamConfirmRecommendLabel2", "teamConfirmAutoJoinLabel1", "teamConfirmAutoJoinLabel2");
			Prefabs.Hide(other, "teamListItemPrefab", "createTeamButtonPrefab");
			((GameObject)Prefabs.Field(other, "createTeamButtonPrefab")).AddComponent<UIButtonMessage>().functionName = "OnNewTeam";
		}

		/// <summary>
		/// The team event: the bonus time's place under the HUD; its board's prefab takes taps and
		/// shows the bonus time's start and end.
		/// </summary>
		public static void TeamEvent(GameObject root)
		{
			UiCamera(root);
			var board = Resources.Load<TeamEventBonusTimeBoard>("UIs/Team Event HUD/Chance Time");
			if (board.GetComponent<BoxCollider>() == null) board.gameObject.AddComponent<BoxCollider>();
			Prefabs.Set(board, "dateFormat", "MM/dd HH:mm");
			Prefabs.Set(board, "labelFormat", "{0} - {1}");
			Prefabs.Child(root.transform, "Chance Time Root").gameObject.AddComponent<TeamEventBonusTimeCreator>();
		}

		/// <summary>
		/// The team event's result on the golf course: its points and timer show within its score
		/// screen, its PP and TEP rewards and their label within its reward screen.
		/// </summary>
		public static void TeamEventResult()
		{
			var result = Resources.Load<TeamEventSinglePlayResultDialog>("UIs/GolfCourseHUD/2DParts/Team Event Single Play Result");
			Prefabs.Under(result, "scoreRoot", "totalPp", "totalTep", "timer");
			Prefabs.Under(result, "rewardRoot", "ppReward", "tepReward", "rewardLabel");
		}

		/// <summary>The camera of the 2D UI, which the HUD loads the header and the chat under.</summary>
		static void UiCamera(GameObject root)
		{
			var camera = Prefabs.Child(Prefabs.Child(root.transform, "2D UI Objects"), "2D UI Camera").gameObject;
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<UICamera>();
		}
	}
}
