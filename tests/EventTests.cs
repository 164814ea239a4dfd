/*
 * Checks the event top and its member ranking against an event that EventScenes.HoldEvent puts
 * into the server state. Each test seeds the player and may edit the event's master rows.
 * OpenEvent then goes through the title to the main menu and sends LoadEvent to its HUD. Labels
 * are read by path and compared with the seeded scores and ranks. Without HoldEvent there is no
 * current event, and the scene answers by returning to the main menu.
 */
using System;
using Example;
using Server;
using UnityEngine;
using Xunit;

public class EventTests : GameTest
{
	public EventTests()
	{
		Players.Add(server.State, "device/player", (int)TutorialStepID.GolfPlayTips);
	}

	// The player starts the game and opens the event top from the main menu.
	void OpenEvent()
	{
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/StartOKSprite") != null, 300));
		GameObject.Find("GameStart Panel").SendMessage("OnClick");
		GameObject.Find("Controller/uiCamera/noticeWebPanelPrefab(Clone)/approveButton").SendMessage("OnClick");
		// The HUD clone is what receives LoadEvent, so the test waits for it to exist first.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Main Menu HUD(Clone)") != null, 100));
		GameObject.Find("Main Menu HUD(Clone)").SendMessage("LoadEvent");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Event", 10));
		// A fixed run lets the event data arrive and fill the labels.
		EngineHost.RunUntil(() => false, 30);
	}

	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	static void Tap(string path)
	{
		GameObject.Find(path).SendMessage("OnClick");
		EngineHost.RunUntil(() => false, 30);
	}

	[Fact]
	public void EventTopShowsTheScoreAgainstTheGoalTheRankAndTheRewards()
	{
		EventScenes.HoldEvent(server.State);
		OpenEvent();

		// The goal is the last reward, a team one: the team's total against it.
		Assert.Equal("900", Text("Controller/scoreCurrentLabel"));
		Assert.Equal("1000", Text("Controller/scoreGoalLabel"));
		// The player's own rank in the event.
		Assert.Equal("2", Text("Controller/myRankLabel"));
		Assert.NotNull(GameObject.Find("Controller/reward1/clearStamp"));
		Assert.Null(GameObject.Find("Controller/reward2/clearStamp"));
		// The first reward carries a clear stamp; the second, worth 300 points, has none.
		Assert.Equal("300", Text("Controller/reward2/pointLabel"));
		Assert.Equal("スタミナドリンク × 5", Text("Controller/eventRewardItemView/itemLabel"));
		Assert.Null(GameObject.Find("Controller/noRankObject"));

		Tap("Controller/detailButton");
		// The detail button opens the web view on a URL ending with /EVENT.
		Assert.EndsWith("/EVENT", WebViewManager.Instance.uniWebView.url);
		Tap("Controller/teamRankingButton");
		Assert.Equal("EventRanking", Application.loadedLevelName);
	}

	[Fact]
	public void BeforeTheStartTheTopShowsNoScoreNoRankAndNoBattle()
	{
		EventScenes.HoldEvent(server.State);
		// Moving the start to tomorrow, written as yyyy/MM/dd HH:mm:ss, puts the event before its
		// start.
		server.State.MasterRows("EventTable")[0]["start_at"] = DateTime.Now.AddDays(1).ToString("yyyy/MM/dd HH:mm:ss");
		OpenEvent();

		// Score and rank show a dash instead of numbers, while the goal still reads 1000.
		Assert.Equal("－", Text("Controller/scoreCurrentLabel"));
		Assert.Equal("1000", Text("Controller/scoreGoalLabel"));
		Assert.Equal("－", Text("Controller/myRankLabel"));
		// Before the start the no-rank object is shown, and neither the battle button nor the
		// ranking button exists.
		Assert.NotNull(GameObject.Find("Controller/noRankObject"));
		Assert.Null(GameObject.Find("Controller/battleStartButton"));
		Assert.Null(GameObject.Find("Controller/teamRankingButton"));
	}

	[Fact]
	public void WithoutACurrentEventTheTopGoesBackToTheMainMenu()
	{
		OpenEvent();
		// With no HoldEvent there is no current event, and the scene must send the player back
		// within the limit of 10.
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 10));
	}

	[Fact]
	public void MemberRankingSortsTheMembersSkipsTheTeamTotalAndOpensAProfile()
	{
		EventScenes.HoldEvent(server.State);
		OpenEvent();
		Tap("Controller/teamRankingButton");

		// Equal scores share a rank in the rows.
		var rows = GameObject.Find("Controller/memberListTable").transform;
		// Three member rows and no row for the team total; their 400 + 250 + 250 add up to the 900
		// the top shows.
		Assert.Equal(3, rows.childCount);
		Assert.Equal("1 Aki 400", Row(rows.GetChild(0), "RankLabel", "NameLabel", "ScoreLabel"));
		// Both tied rows read rank 2; names are not read, since the test does not fix which tie
		// comes first.
		Assert.Equal("2 250", Row(rows.GetChild(1), "RankLabel", "ScoreLabel"));
		Assert.Equal("2 250", Row(rows.GetChild(2), "RankLabel", "ScoreLabel"));
		// Several rows share this path; Find returns one of them, and any name button is expected
		// to open a profile.
		Tap("Controller/memberListTable/memberLabelPrefab(Clone)/NameButton");
		Assert.True(ProfileHUDManager.IsPanelVisible);

		// The cards count on: 1, 2, 3.
		Tap("Controller/cardsButton");
		var cards = GameObject.Find("Controller/cardsPage/table").transform;
		Assert.Equal(3, cards.childCount);
		// The third card shows rank 3.
		Assert.Equal("3", Row(cards.GetChild(2), "rankLabel"));
	}

	static string Row(Transform row, params string[] labels)
	{
		// Labels are read in the order given and joined with single spaces, for example "1 Aki
		// 400".
		return string.Join(" ", Array.ConvertAll(labels, label => row.Find(label).GetComponent<UILabel>().text));
	}
}
