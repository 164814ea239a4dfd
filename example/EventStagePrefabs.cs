// The trial event map, the distance challenge and the nightmare break as their scenes hold them, and their parts on the golf course.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static partial class Prefabs
	{
		/// <summary>
		/// The TrialEvent scene: its 2D UI camera; the tees header; the draggable map with the places of a round's
		/// three stages; the stage button (a tap on it, or on its member avatar) and the avatar list
		/// with its camera; the stage detail with its play and close buttons, the team ranking with
		/// its cards, and the clear logo, waiting closed; the prefabs out of sight.
		/// </summary>
		public static void TrialEvent(GameObject root)
		{
			var hud = root.GetComponent<TrialEventHUD>();
			var camera = ((Camera)Field(hud, "forwardUiCamera")).gameObject;
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<UICamera>();
			var map = ((UIDraggablePanel)Field(hud, "mapDraggablePanel")).gameObject;
			map.AddComponent<UIPanel>();
			var stages = (List<TrialEventMapStage>)Field(hud, "stageList");
			for (int i = 1; i <= 3; i++)
			{
				stages.Add(Child(map.transform, "Stage" + i).gameObject.AddComponent<TrialEventMapStage>());
			}

			var stageButton = Resources.Load<TrialEventMapStageButton>("UIs/TrialEventHUD/Stage Button");
			if (stageButton.transform.Find("Member Avatar") == null)
			{
				Button(stageButton.gameObject, stageButton.gameObject, "OnClickStageButton");
				Button(Child(stageButton.transform, "Member Avatar").gameObject, stageButton.gameObject, "OnClickMemberAvatar");
				var avatarList = Resources.Load<TrialEventMapAvatarList>("UIs/TrialEventHUD/Map Avatar List");
				Child(avatarList.transform, "Avatar Camera").gameObject.AddComponent<Camera>();
				var avatar = Resources.Load<TrialEventMapAvatar>("UIs/TrialEventHUD/Map Avatar");
				avatar.gameObject.AddComponent<AvatarModel>();
				Replace(avatarList, "avatarPrefab", avatar.gameObject);
				Hide(stageButton, "avatarEffectPrefab");
				foreach (string card in new[] { "Player Ranking Card", "Ranking Card" })
				{
					var prefab = Resources.Load<TrialEventRankingCard>("UIs/TrialEventHUD/" + card);
					Button(prefab.gameObject, prefab.gameObject, "ShowProfile");
				}
			}
			Replace(hud, "stageButtonPrefab", stageButton.gameObject);
			Replace(hud, "mapAvatarListPrefab", Resources.Load("UIs/TrialEventHUD/Map Avatar List"));
			Hide(hud, "noticeWebPanelPrefab");

			var detail = (TrialEventHoleDetailDialog)Field(hud, "holeDetailDialog");
			var play = (GameObject)Field(detail, "playButton");
			play.AddComponent<BoxCollider>();
			Button(play, detail.gameObject, "OnPlayButton");
			Button(Child(detail.transform, "Close Button").gameObject, detail.gameObject, "OnCloseButton");
			var ranking = (TrialEventTeamRankingDialog)Field(hud, "teamRankingDialog");
			Replace(ranking, "playerCardPrefab", Resources.Load("UIs/TrialEventHUD/Player Ranking Card"));
			Replace(ranking, "memberCardPrefab", Resources.Load("UIs/TrialEventHUD/Ranking Card"));
			Button(Child(ranking.transform, "Close Button").gameObject, ranking.gameObject, "OnCloseButton");
			// The round's clear logo shows for three seconds.
			Set(Field(hud, "mapClearLogo"), "showLogoTime", 3f);
			foreach (Component closed in new Component[] { detail, ranking, (Component)Field(hud, "mapClearLogo") })
			{
				closed.gameObject.SetActive(false);
			}
			var teeHeader = EngineHost.AddSceneComponent<TrialEventTeeHeader>(Child(root.transform, "Tee Header").gameObject);
			Button(Child(teeHeader.transform, "Trade Shop Button").gameObject, teeHeader.gameObject, "OnTradeShopButton");
			Button(Child(root.transform, "Team Member Button").gameObject, root, "OnTeamMemberButton");
			Button(Child(root.transform, "Return Button").gameObject, root, "OnPressReturnButton");
		}

		/// <summary>
		/// The golf course's parts of the trial stages and the distance challenge: the trial stage's
		/// result HUD and the screens it shows (the next-screen button, the experience, the stage
		/// result with a row for each kind of clear condition that it can tell of, and the tee
		/// dialog, which shows once its tween has run), its cover that a tap on the battle's result
		/// lifts; the objective list's slots for the PP and ring objectives and their template;
		/// the distance label of the challenge and its result HUD.
		/// </summary>
		public static void GolfCourseEvents()
		{
			const string path = "UIs/GolfCourseHUD/";
			var hud = Resources.Load<TrialStageResultHUD>(path + "TrialStageResultHUD");
			var result = Resources.Load<TrialEventStageResult>(path + "Trial Event Stage Result");
			var rows = (List<TrialEventClearConditionResultLabel>)Field(result, "clearConditionList");
			if (rows.Count > 0)
			{
				return;
			}
			for (int i = 1; i <= Enum.GetValues(typeof(TrialEventStageResultData.ClearCondition)).Length; i++)
			{
				rows.Add(EngineHost.AddSceneComponent<TrialEventClearConditionResultLabel>(Child(result.transform, "Condition" + i).gameObject));
			}
			var cover = hud.transform.Find("screenCover").gameObject;
			Button(cover, hud.gameObject, "OnScreenCoverClick");
			cover.SetActive(false);
			var objectives = Resources.Load<TrialStageObjectiveListUI>(path + "2DParts/Trial Stage Objective List UI");
			var anchors = (List<GameObject>)Field(objectives, "anchors");
			for (int i = 1; i <= 2; i++)
			{
				anchors.Add(Child(objectives.transform, "Anchor" + i).gameObject);
			}
			var objective = EngineHost.AddSceneComponent<TrialEventObjectiveUI>(objectives.transform.Find("prefab").gameObject);
			// Its list is the one that adds it, not a blank one of its own.
			UnityEngine.Object.DestroyImmediate(objective.Root.gameObject);
			Set(objective, "playPointFormat", "あと{0}PP");
			Set(objective, "ringFormat", "リング {0}/{1}");
			((Component)Field(objective, "playPointLabel")).transform.parent = ((GameObject)Field(objective, "playPoint")).transform;
			((Component)Field(objective, "ringLabel")).transform.parent = ((GameObject)Field(objective, "ring")).transform;
			// The template waits out of sight, as the team screen's prefabs do.
			var holder = Child(objectives.transform, "Prefabs");
			holder.gameObject.SetActive(false);
			objective.transform.parent = holder;
			var dialog = Resources.Load<TrialEventEpGetDialog>(path + "Trial Event Ep Get Dialog");
			Child(dialog.transform, "Tween").gameObject.AddComponent<TweenScale>();
			Resources.Load<UIButtonMessage>(path + "Next Screen Button");
			Resources.Load<SinglePlayResultExperience>(path + "Character Experience");
			foreach (string screen in new[] { "nextScreenButtonPrefab:Next Screen Button", "characterExperiencePrefab:Character Experience",
				"trialEventStageResultPrefab:Trial Event Stage Result", "trialEventEpGetDialogPrefab:Trial Event Ep Get Dialog" })
			{
				Replace(hud, screen.Split(':')[0], Resources.Load(path + screen.Split(':')[1]));
			}
			// The battle's issue, which the HUD copies, waits out of sight.
			var prefabs = Child(hud.transform, "Prefabs");
			prefabs.gameObject.SetActive(false);
			((GameObject)Field(hud, "issueResultAnchorPrefab")).transform.parent = prefabs;
			DriconEventResult();
		}

		/// <summary>
		/// The distance challenge's golf course parts: the distance label beside the shot distance,
		/// and the result HUD with its views waiting hidden, its home and retry buttons.
		/// </summary>
		static void DriconEventResult()
		{
			const string path = "UIs/GolfCourseHUD/";
			Resources.Load<DriconEventDistanceLabel>(path + "2DParts/Shot Distance UI");
			var hud = Resources.Load<DriconEventResultHUD>(path + "DriconEventResultHUD");
			foreach (string view in new[] { "touchScreenMessagePanel", "homeButtonView", "driconScoreView", "rewardItemView", "retryMessageView" })
			{
				((GameObject)Field(hud, view)).SetActive(false);
			}
			var home = (GameObject)Field(hud, "homeButtonView");
			Set(Child(home.transform, "Home Button").gameObject.AddComponent<JumpScene>(), "sceneName", JumpScene.SceneName.DriconEvent);
			Set(Child(home.transform, "Retry Button").gameObject.AddComponent<JumpScene>(), "sceneName", JumpScene.SceneName.RetryGolfCourse);
		}

		/// <summary>
		/// The DriconEvent scene: its 2D UI camera, the play, ranking and return buttons; the ranking
		/// dialog waits closed.
		/// </summary>
		public static void DriconEvent(GameObject root)
		{
			var camera = Child(root.transform, "2D UI Camera").gameObject;
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<UICamera>();
			var hud = root.GetComponent<DriconEventHUD>();
			Button((GameObject)Field(hud, "playButton"), root, "OnPlayButton");
			Button((GameObject)Field(hud, "rankingButton"), root, "OnRankingButton");
			Button(Child(root.transform, "Return Button").gameObject, root, "OnPressReturnButton");
			((GameObject)Field(hud, "rankingDialog")).SetActive(false);
		}

		/// <summary>The NightmareBreak scene: the 2D UI camera that its NPC windows open on.</summary>
		public static void NightmareBreak(GameObject root)
		{
			var camera = Child(root.transform, "2D UI Camera").gameObject;
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<UICamera>();
		}
	}
}
