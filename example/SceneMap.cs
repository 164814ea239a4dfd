// The scenes, as the engine would load them from their files: each scene's root object with its controller.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static class SceneMap
	{
		/// <summary>
		/// The controllers on each scene's root object, for the scenes whose controller is in the
		/// build.
		/// </summary>
		public static readonly Dictionary<string, Type[]> Controllers = new Dictionary<string, Type[]>
		{
			{ "Title", new[] { typeof(TitleController) } },
			{ "MainMenu", new[] { typeof(MainMenuController) } },
			{ "ItemShop", new[] { typeof(ShopHUD) } },
			{ "TradeShop", new[] { typeof(TradeShopHUD), typeof(TradeShopController) } },
			{ "CourseSelect", new[] { typeof(UIRoot), typeof(UIPanel), typeof(HoleSelectAreaPanel) } },
			{ "HoleSelect", new[] { typeof(HoleSelectHUD) } },
			{ "CharacterSelect", new[] { typeof(CharacterSelectController) } },
			{ "Gacha", new[] { typeof(GachaManager) } },
			{ "GachaPerformance", new[] { typeof(GachaPerformanceController) } },
			{ "Closet", new[] { typeof(ClosetHUD) } },
			{ "AvatarCustomize", new[] { typeof(AvatarCustomizeController) } },
			{ "LockerRoom", new[] { typeof(NewLockerHUD) } },
			{ "Event", new[] { typeof(EventHUD) } },
			{ "EventRanking", new[] { typeof(EventRankingHUD) } },
			{ "Config", new Type[0] },
			{ "Error", new[] { typeof(ErrorController) } },
			{ "CodeInput", new[] { typeof(CodeInputHUD) } },
			{ "Composition", new[] { typeof(Composition2HUD) } },
			{ "ReplayHoleSetSelect", new[] { typeof(InstantiatePrefab) } },
			{ "ReplayBattleMatching", new[] { typeof(ReplayBattleMatchingController) } },
			{ "GolfCourse", new[] { typeof(GolfCourseLoader), typeof(GolfCourseController) } },
			{ "Guild", new[] { typeof(TeamHUD) } },
			{ "TeamEvent", new[] { typeof(TeamEventHUD) } },
			{ "TrialEvent", new[] { typeof(TrialEventHUD) } },
			{ "DriconEvent", new[] { typeof(DriconEventHUD) } },
			{ "NightmareBreak", new[] { typeof(NightmareBreakController) } },
			{ "Nightmare", new[] { typeof(NightmareController) } },
		};

		/// <summary>
		/// What a scene's file sets on its root before the root wakes (prefabs its controller holds).
		/// </summary>
		static readonly Dictionary<string, Action<GameObject>> Setups = new Dictionary<string, Action<GameObject>>
		{
			{ "MainMenu", Prefabs.MainMenu },
			{ "ItemShop", ShopScenes.ItemShop },
			{ "TradeShop", ShopScenes.TradeShop },
			{ "CourseSelect", GolfScenes.CourseSelect },
			{ "HoleSelect", GolfScenes.HoleSelect },
			{ "CharacterSelect", CharacterSelectScene.Build },
			{ "Gacha", Prefabs.Gacha },
			{ "GachaPerformance", Prefabs.GachaPerformance },
			{ "Closet", ItemScenes.Closet },
			{ "AvatarCustomize", ItemScenes.AvatarCustomize },
			{ "LockerRoom", ItemScenes.LockerRoom },
			{ "Event", EventScenes.Event },
			{ "EventRanking", EventScenes.EventRanking },
			{ "Title", SupportScenes.Title },
			{ "Config", SupportScenes.Config },
			{ "Error", SupportScenes.Error },
			{ "CodeInput", SupportScenes.CodeInput },
			{ "Composition", CompositionScenes.Composition },
			{ "ReplayHoleSetSelect", Prefabs.ReplayHoleSetSelect },
			{ "GolfCourse", GolfScenes.GolfCourse },
			{ "Guild", TeamScenes.Guild },
			{ "TeamEvent", TeamScenes.TeamEvent },
			{ "TrialEvent", Prefabs.TrialEvent },
			{ "DriconEvent", Prefabs.DriconEvent },
			{ "NightmareBreak", Prefabs.NightmareBreak },
		};

		/// <summary>The hook for EngineHost.SceneLoaded: builds the scene that the game asked for.</summary>
		public static void Load(string scene)
		{
			Type[] controllers;
			if (!Controllers.TryGetValue(scene, out controllers))
			{
				Console.WriteLine("[scene] " + scene + " (no controller in the build)");
				return;
			}
			Console.WriteLine("[scene] " + scene);
			Prefabs.Load();
			SupportScenes.Prefabs();
			var root = new GameObject("Controller");
			root.SetActive(false);
			foreach (Type type in controllers)
			{
				typeof(EngineHost).GetMethod("AddSceneComponent").MakeGenericMethod(type).Invoke(null, new object[] { root });
			}
			Action<GameObject> setup;
			if (Setups.TryGetValue(scene, out setup))
			{
				setup(root);
			}
			root.SetActive(true);
			if (scene == "Title")
			{
				// As the scene holds them: the UI camera draws the 2D UI; the version label shows the
				// version; the start sprite and the achievements button wait hidden.
				GameObject camera = root.transform.Find("uiCamera").gameObject;
				camera.layer = LayerMask.NameToLayer("2D UI");
				camera.AddComponent<UICamera>();
				root.transform.Find("versionLabel").gameObject.AddComponent<VersionLabel>();
				root.transform.Find("StartOKSprite").gameObject.SetActive(false);
				root.transform.Find("googlePlayGameServiceAchievementsButton").gameObject.SetActive(false);
				// The full-screen start button: a tap anywhere sends OnGameStart to the controller.
				var start = new GameObject("GameStart Panel").AddComponent<UIButtonMessage>();
				start.target = root;
				start.functionName = "OnGameStart";
			}
		}
	}
}
