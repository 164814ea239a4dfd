using System.Collections;
using UnityConstants;
using UnityEngine;

namespace Eagle
{
	/// <summary>
	/// Loads the game's scenes.
	/// </summary>
	public static class SceneSelector
	{
		public static void LoadTitle()
		{
			LoadLevel(Scenes.Title);
		}

		public static void LoadCharacterSelect()
		{
			LoadLevel(Scenes.CharacterSelect);
		}

		public static void LoadMainMenu()
		{
			LoadLevel(Scenes.MainMenu);
		}

		public static void LoadNightmareBreak()
		{
			LoadLevel(Scenes.NightmareBreak);
		}

		public static void LoadLockerRoom()
		{
			Load(Scenes.LockerRoom);
		}

		public static void LoadComposition()
		{
			Load(Scenes.Composition);
		}

		public static void LoadCourseSelect()
		{
			// No Now Loading overlay: nothing in that scene would close it.
			LoadLevel(Scenes.CourseSelect);
		}

		public static void LoadGuild()
		{
			Load(Scenes.Guild);
		}

		public static void LoadReplayHoleSetSelect()
		{
			// No Now Loading overlay: nothing in that scene would close it.
			LoadLevel(Scenes.ReplayHoleSetSelect);
		}

		public static void LoadPresentBox()
		{
			Load(Scenes.PresentBox);
		}

		public static void LoadCloset()
		{
			Load(Scenes.Closet);
		}

		public static void LoadEvent()
		{
			Load(Scenes.Event);
		}

		public static void LoadEventRankingScene()
		{
			Load(Scenes.EventRanking);
		}

		public static void LoadRanking()
		{
			Load(Scenes.Ranking);
		}

		public static void LoadTeamEvent()
		{
			Load(Scenes.TeamEvent);
		}

		public static void LoadCodeInput()
		{
			// No Now Loading overlay: nothing in that scene would close it.
			LoadLevel(Scenes.CodeInput);
		}

		public static void LoadConfig()
		{
			Load(Scenes.Config);
		}

		public static void LoadAvatarCustomize()
		{
			Load(Scenes.AvatarCustomize);
		}

		public static void LoadTradeShop()
		{
			Load(Scenes.TradeShop);
		}

		public static void LoadTrial()
		{
			Load(Scenes.Trial);
		}

		public static void LoadTrialEvent()
		{
			Load(Scenes.TrialEvent);
		}

		public static void LoadNightmare()
		{
			Load(Scenes.Nightmare);
		}

		public static void LoadGolfCourseScene()
		{
			Load(Scenes.GolfCourse);
		}

		/// <summary>
		/// The gacha scene; 0 opens its top, another value that gacha.
		/// </summary>
		public static void LoadGacha(int gachaId)
		{
			SharedObjectManager.Register("GachaId", gachaId);
			Load(Scenes.Gacha);
		}

		public static void LoadItemShop(ShopHUD.Mode mode, object option = null)
		{
			SharedObjectManager.Register("ShopMode", mode);
			Load(Scenes.ItemShop);
		}

		/// <summary>
		/// The team scene, opened on the list of other teams.
		/// </summary>
		public static void LoadGuildWithOtherTeam()
		{
			SharedObjectManager.Register("STATE_OF_START", true);
			Load(Scenes.Guild);
		}

		public static bool IsMainMenu()
		{
			return Application.loadedLevelName == Scenes.MainMenu;
		}

		public static bool IsLockerRoom()
		{
			return Application.loadedLevelName == Scenes.LockerRoom;
		}

		public static bool IsComposition()
		{
			return Application.loadedLevelName == Scenes.Composition;
		}

		public static bool IsGacha()
		{
			return Application.loadedLevelName == Scenes.Gacha;
		}

		public static bool IsCourseSelect()
		{
			return Application.loadedLevelName == Scenes.CourseSelect;
		}

		public static bool IsGuild()
		{
			return Application.loadedLevelName == Scenes.Guild;
		}

		public static bool IsReplayHoleSetSelect()
		{
			return Application.loadedLevelName == Scenes.ReplayHoleSetSelect;
		}

		public static bool IsPresentBox()
		{
			return Application.loadedLevelName == Scenes.PresentBox;
		}

		public static bool IsCloset()
		{
			return Application.loadedLevelName == Scenes.Closet;
		}

		public static bool IsItemShop()
		{
			return Application.loadedLevelName == Scenes.ItemShop;
		}

		public static bool IsRanking()
		{
			return Application.loadedLevelName == Scenes.Ranking;
		}

		public static bool IsCodeInput()
		{
			return Application.loadedLevelName == Scenes.CodeInput;
		}

		public static bool IsConfig()
		{
			return Application.loadedLevelName == Scenes.Config;
		}

		public static bool IsAvatarCustomize()
		{
			return Application.loadedLevelName == Scenes.AvatarCustomize;
		}

		public static bool IsTradeShop()
		{
			return Application.loadedLevelName == Scenes.TradeShop;
		}

		public static bool IsTrial()
		{
			return Application.loadedLevelName == Scenes.Trial;
		}

		static GameObject nowLoading;

		/// <summary>
		/// Loads the scene, which changes at the end of the frame. The images still loading then are
		/// cancelled, those that the old scene started in that frame too, by an object that goes with
		/// the old scene: their loaders drop what comes after a scene change, and an image left as
		/// loading would never be loaded again.
		/// </summary>
		static void LoadLevel(string scene)
		{
			new GameObject("CancelLoadImages").AddComponent<CancelLoadImagesOnDestroy>();
			Application.LoadLevel(scene);
		}

		class CancelLoadImagesOnDestroy : MonoBehaviour
		{
			void OnDestroy()
			{
				ImageLoader.CancelLoadImages();
			}
		}

		/// <summary>
		/// Shows the Now Loading overlay, which stays over the scene load until the new scene closes
		/// it, then loads the scene.
		/// </summary>
		static void Load(string scene)
		{
			if (nowLoading == null)
			{
				nowLoading = Object.Instantiate(Resources.Load("UIs/NowLoading")) as GameObject;
				Object.DontDestroyOnLoad(nowLoading);
			}
			nowLoading.SetActive(true);
			LoadLevel(scene);
		}

		public static void CloseNowLoading()
		{
			if (nowLoading != null)
			{
				nowLoading.SetActive(false);
			}
		}

		public static void LoadHoleSelect()
		{
			// No Now Loading overlay: nothing in that scene would close it.
			LoadLevel(Scenes.HoleSelect);
		}

		/// <summary>
		/// The draw's effect, with no Now Loading overlay: nothing in that scene would close it.
		/// </summary>
		public static void LoadGachaPerformanceScene()
		{
			LoadLevel(Scenes.GachaPerformance);
		}

		/// <summary>
		/// The Now Loading overlay shows the downloads' progress while an asset loader runs.
		/// </summary>
		public static void ActivateProgressBar()
		{
			if (nowLoading != null && nowLoading.activeInHierarchy)
			{
				var label = nowLoading.GetComponent<UpdateProgressLabel>();
				label.StartCoroutine(SendProgress(label.gameObject));
			}
		}

		static IEnumerator SendProgress(GameObject overlay)
		{
			AssetLoader loader;
			while ((loader = Object.FindObjectOfType<AssetLoader>()) != null)
			{
				overlay.SendMessage("UpdateLabel", loader.Progress);
				yield return null;
			}
		}

		/// <summary>The scene that shows the matched opponent, then starts the battle's first hole.</summary>
		public static void LoadReplayBattleMatching(int matchingType)
		{
			Load(Scenes.ReplayBattleMatching);
		}

		/// <summary>The golf course in a replay battle, on the hole that the hole info names.</summary>
		public static void LoadReplayBattleGolfCourse(Solleren.Eagle.Network.CharacterHoleInfo holeInfo)
		{
			GameMode.Current = GameMode.Type.ReplayBattle;
			SharedObjectManager.Register(holeInfo);
			Load(Scenes.GolfCourse);
		}

		public static bool IsTeamEvent()
		{
			return Application.loadedLevelName == Scenes.TeamEvent;
		}

		public static void LoadDriconEvent()
		{
			Load(Scenes.DriconEvent);
		}

		/// <summary>The golf course, to drive the distance challenge's hole.</summary>
		public static void LoadDriconEventGolfCourse(Solleren.Eagle.Network.CharacterHoleInfo holeInfo)
		{
			GameMode.Current = GameMode.Type.DriconEvent;
			SharedObjectManager.Register(holeInfo);
			LoadGolfCourseScene();
		}
	}
}
