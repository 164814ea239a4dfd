/*
 * Covers the home screen reached after login: the header, avatar carousel and balloons, the login
 * bonus and login message chain, the sub menu, banners, web pages and the back key. GoHome seeds
 * the player at a tutorial step and runs setUp on the server state before login. It runs atTitle
 * once the title is ready, then logs in and waits for home. The constructor clears static login
 * state between tests. Wait counts game time, while Shows polls for an object by path.
 */
using System;
using Eagle;
using Example;
using LitJson;
using Server;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
	const string Hud = "Main Menu HUD(Clone)/";
	const string Camera = Hud + "ui2dCamera/";
	const string Header = Camera + "Header UI(Clone)/";
	const string Bonus = Camera + "Login Bonus HUD(Clone)";
	/// <summary>
	/// Path under which the NPC window puts its text and button rows.
	/// </summary>
	const string Message = Camera + "NPCWindow(Clone)/Dialog Center/Panel/Table/";

	public HomeTests()
	{
		// These shared entries and LoginMessage.Done are static, so they are reset for each test
		// to let the login chain start afresh.
		foreach (string key in new[] { "LOGIN_NOTICE", LoginBonus.SharedKeylastLoginDate })
		{
			SharedObjectManager.Unregister(key);
		}
		LoginMessage.Done = false;
	}

	static GameObject Find(string path)
	{
		return GameObject.Find(path);
	}

	static string Text(string path)
	{
		return Find(path).GetComponent<UILabel>().text;
	}

	static void Wait(float seconds)
	{
		float end = Time.time + seconds;
		// Waits on Time.time, not on a count of updates; RunUntil's result is ignored, so a wait
		// that hits the 10000 cap ends silently.
		EngineHost.RunUntil(() => Time.time >= end, 10000);
	}

	static bool Shows(string path)
	{
		// True once the path exists, false after a run of 300 without it; callers assert it, or
		// use false to end the dialog loop.
		return EngineHost.RunUntil(() => Find(path) != null, 300);
	}

	JsonData Character
	{
		// First character row, the player's, which setUp edits before login.
		get { return server.State.Characters[0]; }
	}

	// A player at the tutorial step logs in from the title (which runs atTitle once up) and reaches home;
	// past the tutorial's hole steps, home opens the day's news first.
	void GoHome(TutorialStepID step = TutorialStepID.GolfPlayTips, Action setUp = null, Action atTitle = null)
	{
		Players.Add(server.State, "device/player", (int)step);
		// setUp runs before the title loads, so the client fetches what it adds.
		if (setUp != null) setUp();
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		Application.LoadLevel("Title");
		Assert.True(Shows("Controller/StartOKSprite"));
		// atTitle runs with the title ready but before the start tap, the point at which to hook
		// log callbacks that must see the calls made after login.
		if (atTitle != null) atTitle();
		Find("GameStart Panel").SendMessage("OnClick");
		Find("Controller/uiCamera/noticeWebPanelPrefab(Clone)/approveButton").SendMessage("OnClick");
		Assert.True(Shows(step >= TutorialStepID.GuideToTheHole3 ? Camera + "noticeWebPanelPrefab(Clone)" : Header + "staminaLabel"));
	}

	void CloseNews()
	{
		// Closes the news that opens first past the hole steps, so the login chain can go on.
		Find(Camera + "noticeWebPanelPrefab(Clone)/closeButton").SendMessage("OnClick");
	}

	[Fact]
	public void HomeShowsTheHeaderThePlayersAvatarAndItsMiniProfile()
	{
		GoHome();

		// Seeded values: stamina 20 of 30, level 1 and no presents.
		Assert.Equal("20/30", Text(Header + "staminaLabel"));
		Assert.Equal("1", Text(Header + "levelLabel"));
		Assert.Equal("0", Text(Hud + "presentItemCountLabel"));
		Assert.Equal("Player", Text(Hud + "Balloons/mainMenuBalloonPrefab(Clone)/nameLabel"));

		// Tapping the player's avatar opens the mini profile under the player's name.
		Find("Main Menu Avatar List(Clone)/avatarLocatorRoot/avatarPrefab(Clone)").SendMessage("OnClick");
		Assert.Equal("Player", Text(Hud + "miniProfileWindow/profileButtonNameLabel"));
	}

	[Fact]
	public void TeamMembersJoinTheCarouselInTurnAndASwipeTurnsIt()
	{
		GoHome(TutorialStepID.GolfPlayTips, () =>
		{
			// Puts the player in guild 7 and adds Mate as a member of it, plus one join request
			// naming Mate.
			Character["guildId"] = 7;
			Character["guildMembershipType"] = 1;
			var member = JsonMapper.ToObject("{\"id\": 99, \"name\": \"Mate\", \"gender\": 2, \"guildId\": 7}");
			server.State.Characters.Add(member);
			server.State.GuildRequests.Add(JsonMapper.ToObject("{\"id\": 1, \"guildId\": 7, \"characterId\": 99}"));
		});
		// One pending request shows as 1 on joinPersonsLabel.
		Assert.Equal("1", Text(Hud + "joinPersonsLabel"));
		// After 3.5 seconds Mate's balloon must be the last child of Balloons.
		Wait(3.5f);
		var balloons = Find(Hud + "Balloons").transform;
		Assert.Equal("Mate", balloons.GetChild(balloons.childCount - 1).Find("nameLabel").GetComponent<UILabel>().text);

		var carousel = Find("Main Menu Avatar List(Clone)");
		// A leftward drag turns the carousel so that Mate becomes FirstAvatar.
		carousel.SendMessage("OnDrag", new Vector2(-10f, 0f));
		Wait(1f);
		carousel.GetComponent<MainMenuAvatarList>().FirstAvatar.SendMessage("OnClick");
		Assert.Equal("Mate", Text(Hud + "miniProfileWindow/profileButtonNameLabel"));
	}

	[Fact]
	public void AFailedMemberListIsRetriedWithoutAddingThePlayersAvatarAgain()
	{
		GoHome(TutorialStepID.GolfPlayTips, () =>
		{
			Character["guildId"] = 7;
			server.State.Characters.Add(JsonMapper.ToObject("{\"id\": 99, \"name\": \"Mate\", \"gender\": 2, \"guildId\": 7}"));
		},
		// The server goes down once home has its holes: the calls that home makes next fail.
		() => Application.RegisterLogCallback((text, trace, type) => server.State.Maintenance |= text.StartsWith("[API] UnlockedHoleList")));
		// Maintenance is lifted once home is up; the calls that failed meanwhile leave close
		// dialogs behind.
		server.State.Maintenance = false;
		// Each error dialog is closed in turn, and the loop ends when none appears within Shows'
		// wait.
		while (Shows(Camera + "Close Dialog UI(Clone)"))
		{
			Find(Camera + "Close Dialog UI(Clone)/closeButton").SendMessage("OnClick");
			EngineHost.Step();
		}
		Wait(3.5f);

		var names = new System.Collections.Generic.List<string>();
		foreach (Transform balloon in Find(Hud + "Balloons").transform)
		{
			// Only active balloons count; exactly Player then Mate means the retry did not add the
			// player a second time.
			if (balloon.gameObject.activeSelf) names.Add(balloon.Find("nameLabel").GetComponent<UILabel>().text);
		}
		Assert.Equal(new[] { "Player", "Mate" }, names);
	}

	[Fact]
	public void LoginChainGivesTheDaysBonusThenTheLoginMessageThenRetiresBattles()
	{
		GoHome();
		CloseNews();
		// Two seconds give the bonus window time to open after the news closes.
		Wait(2);

		// Today's bonus item shows, its card is stamped and one present lands in the server state.
		Assert.Equal("ゴールド袋 × 10", Text(Bonus + "/itemGetPanel/itemName"));
		Assert.NotNull(Find(Bonus + "/rewardRoot/rewardCardPref(Clone)/stamp"));
		Assert.Single(server.State.Presents);
		// Closing the bonus hands over to the login message.
		Find(Bonus).SendMessage("OnClose");
		Assert.True(Shows(Message + "01Text(Clone)"));
		Assert.Equal("おかえりなさい！", Text(Message + "01Text(Clone)"));

		var manager = WebAPIManager.GetInstance();
		var before = manager.CharacterInfo;
		Find(Message + "00Button Set1(Clone)/OK Button").SendMessage("OnClick");
		// The OK starts a request that replaces CharacterInfo, so the test waits until it no
		// longer equals the object held before.
		Assert.True(EngineHost.RunUntil(() => manager.CharacterInfo != before, 300));
	}

	[Fact]
	public void SecondLoginOfTheDayGivesNoBonusAndARetiredBattleShowsThePointsLost()
	{
		// A battle against the seed's rival was started and left: retiring it loses class D's 300 points.
		GoHome(TutorialStepID.GolfPlayTips, () =>
		{
			// 300 rank points, the amount that retiring the battle is expected to cost.
			Character["rankPoints"] = 300;
			server.State.ReplayBattles.Add(JsonMapper.ToObject("{\"id\": 50, \"characterId\": " + Character["id"].ToJson()
				+ ", \"holeSetCode\": 1, \"parentBattleId\": 900, \"started\": true, \"records\": {}}"));
		});
		// Records today's bonus as given, with a count of 3, before the news is closed, so no
		// bonus window or present follows.
		server.State.LoginBonusDays[(int)Character["id"]] = new System.Collections.Generic.KeyValuePair<string, int>(DateTime.Now.ToString("yyyy-MM-dd"), 3);
		CloseNews();

		Assert.True(Shows(Message + "01Text(Clone)"));
		Assert.Null(Find(Bonus));
		Assert.Empty(server.State.Presents);
		Find(Message + "00Button Set1(Clone)/OK Button").SendMessage("OnClick");
		Assert.True(Shows(Camera + "YesNo Dialog UI(Clone)"));
		// The retire dialog names the 300 points lost.
		Assert.Contains("300pt", Text(Camera + "YesNo Dialog UI(Clone)/messageLabel"));
	}

	[Fact]
	public void HeaderCountsStaminaAndItsMenuButtonOpensTheSubMenu()
	{
		GoHome(TutorialStepID.Review);
		// Sets the stamina clock 150 seconds back; the header must then show one more point and a
		// countdown in the one-minute range.
		WebAPIManager.GetInstance().CharacterInfo.StaminaUpdatedAt = DateTime.Now.AddSeconds(-150).ToString("yyyy/MM/dd HH:mm:ss");
		Wait(0.1f);
		Assert.Equal("21/30", Text(Header + "staminaLabel"));
		Assert.StartsWith("あと1:", Text(Header + "staminaCountDown/staminaCountDownLabel"));

		Find(Header + "menuButton").SendMessage("OnClick");
		Assert.NotNull(Find(Header + "SubMenu(Clone)"));
		// returnButton closes the sub menu.
		Find(Header + "returnButton").SendMessage("OnClick");
		Assert.Null(Find(Header + "SubMenu(Clone)"));
		// A hold opens it too.
		Find(Header + "menuButton").SendMessage("OnPress", true);
		// Half a second of holding opens it without a click.
		Wait(0.5f);
		Assert.NotNull(Find(Header + "SubMenu(Clone)"));
	}

	[Fact]
	public void SubMenuShortcutsOpenTheirSceneOrDialog()
	{
		GoHome(TutorialStepID.Review);
		Find(Header + "menuButton").SendMessage("OnClick");
		// Profile opens the profile panel over home, while Closet loads its own scene.
		Find(Header + "SubMenu(Clone)/Menu Button Panel/Menu Button Grid/Profile").SendMessage("OnClick");
		Assert.True(ProfileHUDManager.IsPanelVisible);

		Find(Header + "menuButton").SendMessage("OnClick");
		Find(Header + "SubMenu(Clone)/Menu Button Panel/Menu Button Grid/Closet").SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Closet", 10));
	}

	[Fact]
	public void GachaJumpPicksTheGachaOfThePlayersGender()
	{
		GoHome(TutorialStepID.Review);
		WebAPIManager.GetInstance().CharacterInfo.Gender = 2;
		// Worked: for gender 2 the jump picks 15, the second id in "12|15".
		JumpScene.Jump(JumpScene.SceneName.Gacha, "12|15");
		Assert.Equal(15, SharedObjectManager.Get("GachaId"));
	}

	[Fact]
	public void BannersSlideAndATapJumpsToTheirScene()
	{
		GoHome();
		const string banner = Camera + "Information Banner/";
		// Dot 0 lights first and there is no Dot 4, so there are fewer than five banners; after
		// 1.1 seconds the slide lights Dot 1.
		Assert.Equal("Dot on", Find(banner + "dotsGrid/Dot 0").GetComponent<UISprite>().spriteName);
		Assert.Null(Find(banner + "dotsGrid/Dot 4"));
		Wait(1.1f);
		Assert.Equal("Dot on", Find(banner + "dotsGrid/Dot 1").GetComponent<UISprite>().spriteName);

		// Tapping the centre banner jumps to Closet.
		Find(banner + "bannerPanel/bannerObjectCenter").SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Closet", 10));
	}

	[Fact]
	public void ALoneBannerStaysInFrontAfterASwipe()
	{
		GoHome(TutorialStepID.GolfPlayTips, () =>
		{
			// Leaves only the first banner row.
			var rows = (System.Collections.IList)server.State.MasterRows("InformationBannerTable");
			while (rows.Count > 1) rows.RemoveAt(1);
		});
		var banner = Find(Camera + "Information Banner");
		var center = Find(Camera + "Information Banner/bannerPanel/bannerObjectCenter").transform;
		// The slide to the left that rotates the banners.
		var slide = center.GetComponentInChildren<TweenPosition>();
		// Sets the slide's target 560 to the left of its start.
		slide.to = slide.from - new Vector3(560f, 0f, 0f);
		Vector3 front = center.localPosition;

		// Ten drags of 10 to the left, one per step, between press and release make the swipe.
		banner.SendMessage("OnPress", true);
		for (int i = 0; i < 10; i++)
		{
			banner.SendMessage("OnDrag", new Vector2(-10f, 0f));
			EngineHost.Step();
		}
		banner.SendMessage("OnPress", false);
		Wait(2f);

		// With one banner, the centre object must end exactly where it started.
		Assert.Equal(front, center.localPosition);
	}

	[Fact]
	public void BannersAreHiddenWhenTheFeatureSaysSo()
	{
		// A feature row with key DisableHomeBanner keeps the banner object from being created.
		var flag = StandInServer.Obj();
		flag["key"] = "DisableHomeBanner";
		server.State.Features.Add(flag);
		GoHome();
		Assert.Null(Find(Camera + "Information Banner"));
	}

	[Fact]
	public void WebPagesOpenOverTheSceneAndTheNoticeSceneReturnsToTheTitle()
	{
		GoHome(TutorialStepID.Review);
		// TrimEnd drops the trailing slash, because the message goes to the HUD object itself.
		Find(Hud.TrimEnd('/')).SendMessage("OpenQuestionnaire");
		Assert.EndsWith("/QUESTIONNAIRE", WebViewManager.Instance.uniWebView.url);

		// NoticeController loads the url registered under WebViewUrl into its web panel, and
		// closing the panel goes back to Title.
		SharedObjectManager.Register("WebViewUrl", "http://127.0.0.1/notice");
		EngineHost.AddSceneComponent<NoticeController>(new GameObject("Notice"));
		Assert.Equal("http://127.0.0.1/notice", Find("Notice/uiCamera/noticeWebPanelPrefab(Clone)").GetComponent<UniWebView>().url);
		Find("Notice/uiCamera/noticeWebPanelPrefab(Clone)/closeButton").SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Title", 10));
	}

	[Fact]
	public void BackKeyGoesToTheLoginBonusThenToTheLoginMessageBeforeTheHeader()
	{
		GoHome();
		CloseNews();
		Wait(2);
		// Escape on the bonus window moves on to the login message without opening a quit dialog.
		EngineHost.PressKey(KeyCode.Escape);
		Assert.True(Shows(Message + "01Text(Clone)"));
		Assert.Null(Find(Bonus));
		Assert.Null(Find(Camera + "YesNo Dialog UI(Clone)"));

		var manager = WebAPIManager.GetInstance();
		var before = manager.CharacterInfo;
		// Escape on the login message acts like its OK: CharacterInfo is refreshed and the NPC
		// window closes, still without a quit dialog.
		EngineHost.PressKey(KeyCode.Escape);
		Assert.True(EngineHost.RunUntil(() => manager.CharacterInfo != before, 300));
		Assert.Null(Find(Camera + "NPCWindow(Clone)"));
		Assert.Null(Find(Camera + "YesNo Dialog UI(Clone)"));
	}

	[Fact]
	public void BackKeyClosesTheSubMenuThenAsksToQuit()
	{
		GoHome(TutorialStepID.Review);
		Find(Header + "menuButton").SendMessage("OnClick");
		// With the sub menu open, Escape only closes it; the next Escape asks to quit.
		EngineHost.PressKey(KeyCode.Escape);
		Wait(0.1f);
		Assert.Null(Find(Header + "SubMenu(Clone)"));
		Assert.Null(Find(Camera + "YesNo Dialog UI(Clone)"));

		EngineHost.PressKey(KeyCode.Escape);
		Wait(0.1f);
		Assert.Equal("ゲームを終了しますか？", Text(Camera + "YesNo Dialog UI(Clone)/messageLabel"));
	}

	[Fact]
	public void BackKeyClosesTheQuitDialogAndOpensNoSecond()
	{
		GoHome(TutorialStepID.Review);
		EngineHost.PressKey(KeyCode.Escape);
		Assert.True(Shows(Camera + "YesNo Dialog UI(Clone)"));

		// Escape on the quit dialog closes it and does not open another.
		EngineHost.PressKey(KeyCode.Escape);
		Wait(0.1f);
		Assert.Null(Find(Camera + "YesNo Dialog UI(Clone)"));
	}
}
