/*
 * Sends the game to a screen chosen by a `SceneName` value and an option string. A button's
 * `OnClick`, or outside callers through the static `Jump`, map each value to one load. A few
 * values read the option, which `GetSceneName` can split off text such as "Gacha@3|5". Per-gender
 * choices index an "a|b" option by the player's gender minus one.
 */
using Eagle;
using System;
using UnityEngine;

public class JumpScene : MonoBehaviour
{
	/// <summary>
	/// Unity serializes this enum by its numeric value, so inserting or reordering members changes
	/// which scene existing inspector fields select.
	/// </summary>
	public enum SceneName
	{
		Event ,
		Ranking,
		MainMenu,
		Title,
		LockerRoom,
		Gacha,
		CourseSelect,
		Composition,
		Guild,
		ReplayHoleSetSelect,
		PresentBox,
		Closet,
		ItemShop,
		ItemShop_Inventory,
		ItemShop_ItemShop,
		ItemShop_CPShop,
		CodeInput,
		EventRanking,
		Config,
		WebView,
		TradeShop,
		AvatarCustomize,
		Trial,
		DriconEvent,
		RetryGolfCourse,
		TeamEvent,
		TrialEvent,
		Nightmare,
		GuildWithOtherTeam
	}
	
	[SerializeField]
	private SceneName sceneName;
	
	[SerializeField]
	private string option;

	void OnClick()
	{
		// Inside the trade shop, the click goes up to a parent handler with a gender-chosen avatar
		// id instead of reloading the scene. `option` must hold numbers split by '|'.
		if (sceneName == SceneName.TradeShop && SceneSelector.IsTradeShop()) // トレード中はハウスラインナップに移動しない
		{
			string[] idTexts = option.Split('|');
			int[] ids = Array.ConvertAll(idTexts, s => int.Parse(s));
			// Gender 1 picks the first id and gender 2 the second, so option "10|20" with gender 2
			// gives 20.
			int donationAvatarId = ids[WebAPIManager.GetInstance().CharacterInfo.Gender - 1];
			SendMessageUpwards("RequestJumpLineup", donationAvatarId);
		}
		else
		{
			Jump(sceneName, option);
		}
	}

	public static void Jump(SceneName sceneName, string option)
	{
		switch (sceneName)
		{
			case SceneName.Event:
				SceneSelector.LoadEvent();
				break;
				
			case SceneName.Ranking:
				SceneSelector.LoadRanking();
				break;
				
			case SceneName.MainMenu:
				SceneSelector.LoadMainMenu();
				break;
				
			case SceneName.Title:
				SceneSelector.LoadTitle();
				break;
				
			case SceneName.TeamEvent:
				SceneSelector.LoadTeamEvent();
				break;
				
			case SceneName.LockerRoom:
				SceneSelector.LoadLockerRoom();
				break;
				
			case SceneName.Gacha:
				string[] idTexts = option.Split('|');
				// Only an option of exactly two ids selects a gacha. Anything else, including an
				// empty option, opens it with 0.
				if (idTexts.Length == 2)
				{
					int[] ids = Array.ConvertAll(idTexts, s => int.Parse(s));
					int gachaId = ids[WebAPIManager.GetInstance().CharacterInfo.Gender - 1];
					SceneSelector.LoadGacha(gachaId);
				}
				else
				{
					SceneSelector.LoadGacha(0);
				}
				break;
				
			case SceneName.CourseSelect:
				SceneSelector.LoadCourseSelect();
				break;
				
			case SceneName.Composition:
				SceneSelector.LoadComposition();
				break;
				
			case SceneName.Guild:
				SceneSelector.LoadGuild();
				break;
			case SceneName.GuildWithOtherTeam:
				SceneSelector.LoadGuildWithOtherTeam ();
				break;
			case SceneName.ReplayHoleSetSelect:
				SceneSelector.LoadReplayHoleSetSelect();
				break;
				
			case SceneName.PresentBox:
				SceneSelector.LoadPresentBox();
				break;
				
			case SceneName.Closet:
				SceneSelector.LoadCloset();
				break;
				
			case SceneName.ItemShop:
				// `ItemShop` and `ItemShop_Inventory` both open inventory mode.
				SceneSelector.LoadItemShop(ShopHUD.Mode.Inventory);
				break;
				
			case SceneName.ItemShop_Inventory:
				SceneSelector.LoadItemShop(ShopHUD.Mode.Inventory);
				break;
				
			case SceneName.ItemShop_ItemShop:
				SceneSelector.LoadItemShop(ShopHUD.Mode.ItemShop);
				break;
				
			case SceneName.ItemShop_CPShop:
				SceneSelector.LoadItemShop(ShopHUD.Mode.CPShop);
				break;
				
			case SceneName.CodeInput:
				SceneSelector.LoadCodeInput();
				break;
				
			case SceneName.EventRanking:
				SceneSelector.LoadEventRankingScene();
				break;
				
			case SceneName.Config:
				SceneSelector.LoadConfig();
				break;
				
			case SceneName.AvatarCustomize:
				SceneSelector.LoadAvatarCustomize();
				break;
				
			case SceneName.WebView:
				// Here `option` goes to `NoticeWebPanel.Open` instead of a scene load.
				NoticeWebPanel.Open(option);
				break;
				
			case SceneName.TradeShop:
				SceneSelector.LoadTradeShop();
				break;
			
			case SceneName.Trial:
				SceneSelector.LoadTrial();
				break;
				
			case SceneName.TrialEvent:
				SceneSelector.LoadTrialEvent();
				break;
				
			case SceneName.Nightmare:
				SceneSelector.LoadNightmare();
				break;
				
			case SceneName.DriconEvent:
				SceneSelector.LoadDriconEvent();
				break;
				
			case SceneName.RetryGolfCourse:
				SceneSelector.LoadGolfCourseScene();
				break;
		}
	}

	public void SetSceneName(string name)
	{
		sceneName = GetSceneName(name, out option);
	}

	public static SceneName GetSceneName(string name, out string option)
	{
		option = string.Empty;
		if (name.Contains("@"))
		{
			string[] parts = name.Split('@');
			name = parts[0];
			// Text after the first '@' becomes `option`, and any further '@' sections are dropped.
			option = parts[1];
		}

		// Parsing ignores case, so "mainmenu" matches `MainMenu`; an unknown name throws.
		return (SceneName)Enum.Parse(typeof(SceneName), name, true);
	}
}
