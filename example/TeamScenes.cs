// The team scenes as their files hold them: the team screen's panels and dialogs wired to each other, and the chat's prefab.
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class TeamScenes
	{
		/// <summary>The chat prefab's message and day rows are prefabs, out of sight.</summary>
		public static void Chat()
		{
			Prefabs(Resources.Load<GuildChatUI>(GuildChatUI.chatUIPath), "chatDaySeparatorPrefab", "playerMessagePrefab", "othersMessagePrefab", "alertsMessagePrefab");
		}

		/// <summary>
		/// The team screen: its own team's panel and the request list refer to each other, the edit
		/// dialog is the HUD's edit window, the dialogs and the windows for a new team start hidden.
		/// </summary>
		public static void Guild(GameObject root)
		{
			var hud = root.GetComponent<TeamHUD>();
			UiCamera(root);
			var main = Field<TeamMainPanel>(hud, "teamMainPanel");
			var info = EngineHost.AddSceneComponent<TeamInformationPanel>(Field<GameObject>(main, "teamInfoPanel"));
			var requests = EngineHost.AddSceneComponent<RequestListPanel>(Field<GameObject>(main, "requestListPanel"));
			Replace(requests, "teamInformationPanel", info);
			Replace(info, "requestListPanel", requests);
			Field<GameObject>(requests, "requestListButton").transform.parent = info.transform;
			Prefabs(requests, "requestPrefab");
			Prefabs(info, "memberPrefab", "managedMemberPrefab");
			// A prefab's row refers to no object of the scene until the panel sets it; only the
			// master's rows have the manage button.
			Part<TeamMember>(Field<GameObject>(info, "memberPrefab"), "teamInformationPanel", "manageButton");
			Part<TeamMember>(Field<GameObject>(info, "managedMemberPrefab"), "teamInformationPanel");
			Part<TeamMember>(Field<GameObject>(requests, "requestPrefab"), "teamInformationPanel", "manageButton");
			Part<RequestCard>(Field<GameObject>(requests, "requestPrefab"), "RequestListPanel");
			var edit = Field<TeamManagementDialog>(info, "managementDialog");
			Replace(edit, "TeamInformationPanel", info);
			Replace(hud, "editWindow", edit.gameObject);
			edit.gameObject.SetActive(false);
			Field<TeamMemberManagementDialog>(info, "memberManagementDialog").gameObject.SetActive(false);
			Field<GameObject>(main, "newTeamPanel").SetActive(false);
			Field<GameObject>(hud, "newTeamWindow").SetActive(false);

			// The join dialog lies deeper than the placeholders go: it is filled here.
			var other = Field<OtherTeamPanel>(main, "otherTeamsPanel");
			var dialog = Field<TeamDialogWindow>(other, "teamDialogWindow");
			var dialogObject = dialog.gameObject;
			Object.DestroyImmediate(dialog);
			dialog = EngineHost.AddSceneComponent<TeamDialogWindow>(dialogObject);
			Set(other, "teamDialogWindow", dialog);
			Under(dialog, "window", "teamDialogMessageLabel", "teamDialogOKLabel");
			Field<GameObject>(dialog, "window").SetActive(false);
			Under(other, "teamListPanel", "teamListTable");
			Under(other, "teamCreatePanel", "teamCreateNameLabel", "teamCreateCommentLabel", "teamCreateRecommendedCheckbox", "teamCreateAutoApprovalCheckbox");
			Under(other, "teamConfirmPanel", "teamConfirmNameLabel", "teamConfirmCommentLabel", "teamConfirmRecommendLabel1", "teamConfirmRecommendLabel2", "teamConfirmAutoJoinLabel1", "teamConfirmAutoJoinLabel2");
			Prefabs(other, "teamListItemPrefab", "createTeamButtonPrefab");
			var create = Field<GameObject>(other, "createTeamButtonPrefab").AddComponent<UIButtonMessage>();
			create.functionName = "OnNewTeam";
		}

		/// <summary>The camera of the 2D UI, which the HUD loads the header and the chat under.</summary>
		static void UiCamera(GameObject root)
		{
			var objects = new GameObject("2D UI Objects");
			objects.transform.parent = root.transform;
			var camera = new GameObject("2D UI Camera");
			camera.transform.parent = objects.transform;
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<UICamera>();
		}

		/// <summary>Moves the prefabs that the fields hold out of sight, under a hidden "Prefabs" object.</summary>
		static void Prefabs(Component owner, params string[] fields)
		{
			var holder = owner.transform.Find("Prefabs");
			if (holder == null)
			{
				holder = new GameObject("Prefabs").transform;
				holder.parent = owner.transform;
				holder.gameObject.SetActive(false);
			}
			foreach (string field in fields)
			{
				TransformOf(owner, field).parent = holder;
			}
		}

		/// <summary>The prefab's component, its fields that would name objects of a scene left empty.</summary>
		static void Part<T>(GameObject prefab, params string[] sceneFields) where T : Component
		{
			var part = prefab.GetComponent<T>();
			foreach (string field in sceneFields)
			{
				Replace(part, field, null);
			}
		}

		/// <summary>Puts the objects that the fields hold inside the one that the parent field holds.</summary>
		static void Under(Component owner, string parent, params string[] fields)
		{
			foreach (string field in fields)
			{
				TransformOf(owner, field).parent = TransformOf(owner, parent);
			}
		}

		static Transform TransformOf(Component owner, string field)
		{
			var value = Field<Object>(owner, field);
			return value is Component ? ((Component)value).transform : ((GameObject)value).transform;
		}

		/// <summary>Points the field at the object the scene shares, in place of the blank one made for it.</summary>
		static void Replace(Component owner, string field, Object value)
		{
			var blank = Field<Object>(owner, field);
			Object.DestroyImmediate(blank is Component ? ((Component)blank).gameObject : blank);
			Set(owner, field, value);
		}

		static T Field<T>(object owner, string name) where T : class
		{
			return FieldOf(owner, name).GetValue(owner) as T;
		}

		static void Set(object owner, string name, object value)
		{
			FieldOf(owner, name).SetValue(owner, value);
		}

		static FieldInfo FieldOf(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
	}
}
