/*
 * Drives the team screens end to end through the game's own UI. Each test seeds the in-process
 * server state, logs a player in past the tutorial, loads a scene, sends UI messages to scene
 * objects found by path, and then checks both the labels shown and the records the server state
 * keeps. Every message goes through Send, which calls Settle, so assertions read the screen only
 * after the calls a click started have finished. All object paths are built from the constants
 * below, so renaming a panel in the scene breaks every test that reaches through it.
 */
using System;
using System.Linq;
using Example;
using Server;
using UnityEngine;
using Xunit;

public class TeamTests : GameTest
{
	/// <summary>
	/// Team and character ids that the server state already holds, since the tests look them up and
	/// never add them. They are compared with the guildId and characterId fields of server records,
	/// so they must match that data.
	/// </summary>
	const int Eagles = 9101, Hawks = 9102, Rival = 9001, Robin = 9002, Newbie = 9004;
	const string Main = "Controller/teamMainPanel";
	const string Others = Main + "/otherTeamsPanel";
	/// <summary>
	/// Ends with a slash so a row's object name, such as "000 - Team List Item", can be appended
	/// directly.
	/// </summary>
	const string Rows = Others + "/teamListPanel/teamListTable/";
	const string Info = Main + "/teamInfoPanel";
	const string Chat = "Controller/2D UI Objects/2D UI Camera/Chat Container(Clone)";

	/// <summary>A player past the tutorial logs in, in the team in the role if one is given, and opens the team screen.</summary>
	void OpenTeamScreen(int guildId = 0, int membershipType = 0)
	{
		// Order matters: the main menu must be loaded before the team scene is selected, and
		// Settle waits for the team list call that the scene starts.
		LogIn(guildId, membershipType);
		Eagle.SceneSelector.LoadGuild();
		Settle();
	}

	void LogIn(int guildId, int membershipType)
	{
		// Seeding the player at the GolfPlayTips step takes the title straight to the main menu,
		// with no tutorial in between.
		Players.Add(server.State, "device/player", (int)TutorialStepID.GolfPlayTips);
		// A guildId of 0 leaves the player teamless. Otherwise membershipType is the role: the
		// tests show 1 for the team's creator and 2 after promotion to sub-master.
		if (guildId != 0) Players.JoinTeam(server.State, "device/player", guildId, membershipType);
		// The stored login id makes the title log in as the seeded player instead of a new one.
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		Application.LoadLevel("Title");
		// Gives the title up to 300 frames to show its start sprite. If it never appears, the
		// assertion fails.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/StartOKSprite") != null, 300));
		GameObject.Find("GameStart Panel").SendMessage("OnClick");
		// The notice panel shown after start has to be approved before the main menu loads, which
		// the next wait expects within 100 frames.
		GameObject.Find("Controller/uiCamera/noticeWebPanelPrefab(Clone)/approveButton").SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
	}

	/// <summary>The server comes back, and the player closes the error of the call that failed, which lets its retry run.</summary>
	void Recover()
	{
		// Maintenance is turned off before the error is closed, because closing the dialog is what
		// runs the retry, and the retry must reach a working server.
		server.State.Maintenance = false;
		Send("Controller/2D UI Objects/2D UI Camera/Close Dialog UI(Clone)/closeButton", "OnClick");
	}

	/// <summary>A message of a member of the team, sent now.</summary>
	void Say(int characterId, string text)
	{
		// Builds a team chat message record in the shape the server keeps and stores it directly,
		// so the client only sees it on its next fetch.
		var message = StandInServer.Obj();
		// NextId keeps the message id unique among the records already held.
		message["id"] = server.State.NextId();
		message["guildId"] = Eagles;
		message["characterId"] = characterId;
		message["message"] = text;
		message["alert"] = false;
		// Stamped with the current local time, so the message counts as sent now.
		message["createdAt"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		server.State.GuildMessages.Add(message);
	}

	/// <summary>Runs frames until no call is left running.</summary>
	static void Settle()
	{
		// The first Step lets a click start its call before HasRunningTask is polled; without it
		// the wait could pass at once. The last Step lets the UI apply the response.
		EngineHost.Step();
		Assert.True(EngineHost.RunUntil(() => !WebAPIManager.GetInstance().WebAPI.HasRunningTask(), 100));
		EngineHost.Step();
	}

	static void Send(string path, string message)
	{
		GameObject.Find(path).SendMessage(message);
		Settle();
	}

	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>The path of the member's row in the team's list.</summary>
	static string Member(string name)
	{
		// Scans the rows of the member table and returns the first row whose name label matches.
		// It returns null when nobody matches, which the tests use to show that a member was
		// removed.
		foreach (Transform row in GameObject.Find(Info + "/memberTable").transform)
		{
			if (row.Find("memberNameLabel").GetComponent<UILabel>().text == name) return Info + "/memberTable/" + row.name;
		}
		return null;
	}

	/// <summary>Answers the open dialog with its yes button.</summary>
	static void Yes()
	{
		// The yes button is the right-hand button of the shared yes/no dialog.
		Send("Controller/2D UI Objects/2D UI Camera/YesNo Dialog UI(Clone)/rightButton", "OnClick");
	}

	LitJson.JsonData Record(int characterId)
	{
		// Returns the server's character record itself, so tests can both read it and change
		// fields such as teamEventPp before a scene loads.
		return State.Find(server.State.Characters, "id", characterId);
	}

	[Fact]
	public void PlayerSearchesRequestsCancelsAndJoins()
	{
		// The player has no team, so the screen opens on the team list, with Eagles and Hawks as
		// rows 000 and 001.
		OpenTeamScreen();
		int player = WebAPIManager.GetInstance().CharacterInfo.Id;
		Assert.Equal("Eagles", Text(Rows + "000 - Team List Item/teamNameLabel"));
		Assert.Equal("Hawks", Text(Rows + "001 - Team List Item/teamNameLabel"));

		// The keyword is set on the label directly rather than typed. Searching for it leaves
		// Eagles as the only row.
		GameObject.Find(Others + "/teamSearchKeywordLabel").GetComponent<UILabel>().text = "ea";
		Send(Others, "OnSearchClicked");
		Assert.Equal("Eagles", Text(Rows + "000 - Team List Item/teamNameLabel"));
		Assert.Null(GameObject.Find(Rows + "001 - Team List Item"));

		// Eagles approves its members: joining sends a request, which can be cancelled.
		Send(Rows + "000 - Team List Item", "OnJoinTeam");
		// Confirms the join dialog. Because Eagles approves its members, the server only records a
		// pending request for the player.
		Send(Others + "/teamDialogWindow", "OnDialogOK");
		Assert.Contains(server.State.GuildRequests, r => (int)r["characterId"] == player && (int)r["guildId"] == Eagles);
		Assert.NotNull(GameObject.Find(Rows + "000 - Team List Item/cancelButton"));
		Send(Rows + "000 - Team List Item", "OnCancel");
		// Cancelling takes two yes answers before the request leaves the server state.
		Yes();
		Yes();
		Assert.DoesNotContain(server.State.GuildRequests, r => (int)r["characterId"] == player);

		// Hawks takes members at once: the player is in and sees the team.
		Send(Rows + "001 - Team List Item", "OnJoinTeam");
		// Hawks takes the player at once. The client's character info, the team screen and the
		// server record must all agree on Hawks.
		Send(Others + "/teamDialogWindow", "OnDialogOK");
		Assert.Equal(Hawks, WebAPIManager.GetInstance().CharacterInfo.GuildId);
		Assert.Equal("Hawks", Text(Info + "/teamNameLabel"));
		Assert.Equal(Hawks, State.GuildOf(Record(player)));
	}

	[Fact]
	public void EmptyKeywordFindsNothingAndGoesBackToTheRecommended()
	{
		OpenTeamScreen();
		// The keyword label is left untouched. The search finds nothing, and after the dialog is
		// answered the list goes back to the recommended teams.
		Send(Others, "OnSearchClicked");
		Assert.Equal("該当するチームはありませんでした", Text("Controller/2D UI Objects/2D UI Camera/YesNo Dialog UI(Clone)/messageLabel"));
		Yes();
		Assert.Equal("おすすめチーム", Text(Others + "/teamTopTitle"));
		Assert.Equal("Hawks", Text(Rows + "001 - Team List Item/teamNameLabel"));
	}

	[Fact]
	public void PlayerCreatesATeamAndBecomesItsMaster()
	{
		OpenTeamScreen();
		// Row 002 follows the two team rows and holds the button that starts creating a team.
		Send(Rows + "002 - Create Team Button", "OnClick");
		Send(Others + "/teamDialogWindow", "OnDialogOK");
		// The name is given with surrounding spaces; the confirm panel shows it trimmed, and the
		// server stores the trimmed name.
		GameObject.Find(Others + "/teamCreatePanel/teamCreateNameLabel").GetComponent<UILabel>().text = " Owls ";
		GameObject.Find(Others + "/teamCreatePanel/teamCreateCommentLabel").GetComponent<UILabel>().text = "夜型";
		GameObject.Find(Others + "/teamCreatePanel/teamCreateAutoApprovalCheckbox").GetComponent<UICheckbox>().isChecked = true;
		Send(Others, "OnCreateTeam");
		Assert.Equal("Owls", Text(Others + "/teamConfirmPanel/teamConfirmNameLabel"));
		Send(Others, "OnCreateConfirmed");

		var owls = server.State.Guilds.Single(g => (string)g["name"] == "Owls");
		Assert.True((bool)owls["autoApprove"]);
		Assert.Equal("Owls", Text(Info + "/teamNameLabel"));
		Assert.NotNull(GameObject.Find(Info + "/editButton"));
		// The creator becomes master: membership type 1, with the edit button on the team info
		// panel.
		Assert.Equal(1, WebAPIManager.GetInstance().CharacterInfo.GuildMembershipType);
	}

	[Fact]
	public void MasterApprovesARequestEditsTheTeamAndManagesMembers()
	{
		// Logs in as master of Eagles, whose request list already holds Newbie's request.
		OpenTeamScreen(Eagles, 1);
		Send("Controller", "OnShowRequestList");
		Assert.Equal("Newbie", Text(Main + "/requestListPanel/table/requestPrefab(Clone)/memberNameLabel"));
		// Accepting takes two yes answers, after which Newbie's server record is in Eagles.
		Send(Main + "/requestListPanel/table/requestPrefab(Clone)", "OnClickAccept");
		Yes();
		Yes();
		Assert.Equal(Eagles, State.GuildOf(Record(Newbie)));
		// The emptied request list goes back to the team, whose list has the new member.
		Assert.NotNull(Member("Newbie"));

		// The edited comment must show on the team panel and be stored in the Eagles record on the
		// server.
		Send(Info, "OnClickEditButton");
		GameObject.Find(Info + "/managementDialog/teamCommentLabel").GetComponent<UILabel>().text = "初心者歓迎";
		Send(Info + "/managementDialog", "Submit");
		Assert.Equal("初心者歓迎", Text(Info + "/teamCommentLabel"));
		Assert.Equal("初心者歓迎", (string)server.State.Guilds.Single(g => (int)g["id"] == Eagles)["comment"]);

		// Robin becomes a sub-master; Rival, a sub-master, is removed.
		Send(Member("Robin"), "OnClickManageButton");
		// Promoting Robin takes two yes answers. Robin's membership type becomes 2 and the row's
		// sprite changes to the sub-master icon.
		Send(Info + "/memberManagementDialog", "ChangeSubMaster");
		Yes();
		Yes();
		Assert.Equal(2, (int)Record(Robin)["guildMembershipType"]);
		Assert.Equal("Sub Master Icon", GameObject.Find(Member("Robin") + "/memberShipSprite").GetComponent<UISprite>().spriteName);
		Send(Member("Rival"), "OnClickManageButton");
		// Kicking needs only one yes answer. It clears Rival's team on the server and removes
		// Rival's row from the list.
		Send(Info + "/memberManagementDialog", "Kick");
		Yes();
		Assert.Null(State.GuildOf(Record(Rival)));
		Assert.Null(Member("Rival"));
	}

	[Fact]
	public void RejectedRequestLeavesTheApplicantOut()
	{
		// Logged in with role 2, the player can still open the request list and reject. Rejecting
		// empties the list, so the screen returns to the team info panel.
		OpenTeamScreen(Eagles, 2);
		Send("Controller", "OnShowRequestList");
		Send(Main + "/requestListPanel/table/requestPrefab(Clone)", "OnClickReject");
		Yes();
		Assert.Null(State.GuildOf(Record(Newbie)));
		Assert.Empty(server.State.GuildRequests);
		Assert.NotNull(GameObject.Find(Info + "/teamNameLabel"));
	}

	[Fact]
	public void ChatListsTheMessagesByDayAndSendsOne()
	{
		OpenTeamScreen(Eagles, 3);
		// The new-message marker shows while the chat is closed and is cleared when the chat is
		// opened.
		Assert.NotNull(GameObject.Find(Chat + "/toggleButtonNew"));
		Send(Chat, "ToggleChatWindow");
		Assert.Null(GameObject.Find(Chat + "/toggleButtonNew"));
		// A day separator row comes before the first message of each day. Rows are numbered with
		// four digits in display order.
		Assert.Equal("2024/04/01", Text(Chat + "/messagesTable/0000-Day Separator/dateLabel"));
		Assert.Equal("Rival", Text(Chat + "/messagesTable/0001-Chat Message/nameLabel"));
		Assert.Equal("2024/04/02", Text(Chat + "/messagesTable/0002-Day Separator/dateLabel"));
		Assert.Equal("今日もがんばろう", Text(Chat + "/messagesTable/0003-Chat Message/messageLabel"));

		GameObject.Find(Chat + "/messageInput").GetComponent<UIInput>().text = "よろしくお願いします";
		Send(Chat, "OnChatMessageSubmit");
		Assert.Equal("よろしくお願いします", (string)server.State.GuildMessages.Last()["message"]);
		// The sent message is reloaded under a separator for the current date, placed after the
		// seeded messages.
		Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), Text(Chat + "/messagesTable/0004-Day Separator/dateLabel"));
		Assert.Equal("Player", Text(Chat + "/messagesTable/0005-Chat Message/nameLabel"));
	}

	[Fact]
	public void BackKeyClosesTheSubMenuOpenedOverTheOpenChatFirst()
	{
		const string header = "Controller/2D UI Objects/2D UI Camera/Header UI(Clone)";
		OpenTeamScreen(Eagles, 3);
		// The sub-menu is opened over the open chat. The first Escape closes only the sub-menu.
		Send(Chat, "ToggleChatWindow");
		GameObject.Find(header).SendMessage("ShowSubMenu", true);
		EngineHost.PressKey(KeyCode.Escape);
		Settle();
		Assert.Null(GameObject.Find(header + "/SubMenu(Clone)"));

		// The chat, still open, takes the next one, and the team screen stays.
		EngineHost.PressKey(KeyCode.Escape);
		// The second Escape is taken by the still-open chat, so the scene does not change.
		Settle();
		Assert.Equal("Guild", Application.loadedLevelName);
	}

	[Fact]
	public void MiniChatPopsUpAtMostOnceIn30Seconds()
	{
		OpenTeamScreen(Eagles, 3);
		// On entry the mini window shows the latest seeded message.
		Assert.Equal("今日もがんばろう", Text(Chat + "/miniMessageWindow/messageLabel"));
		var chat = GameObject.Find(Chat).GetComponent<GuildChatUI>();
		Say(Rival, "ナイスショット");
		// CheckNewMessages is called directly instead of waiting for the chat's own check.
		chat.CheckNewMessages();
		Settle();
		// The first new message pops up. The second arrives with no time passing, so the window
		// keeps showing the first.
		Assert.Equal("ナイスショット", Text(Chat + "/miniMessageWindow/messageLabel"));
		Say(Robin, "ありがとう");
		chat.CheckNewMessages();
		Settle();
		Assert.Equal("ナイスショット", Text(Chat + "/miniMessageWindow/messageLabel"));
	}

	[Fact]
	public void FailedCallsAreRetriedAsThemselves()
	{
		LogIn(0, 0);
		// With maintenance on, the team list call made when the scene loads fails. Recover lets
		// that same call run again, and the recommended list appears.
		server.State.Maintenance = true;
		Eagle.SceneSelector.LoadGuild();
		Settle();
		Recover();
		Assert.Equal("おすすめチーム", Text(Others + "/teamTopTitle"));

		Send(Rows + "002 - Create Team Button", "OnClick");
		Send(Others + "/teamDialogWindow", "OnDialogOK");
		GameObject.Find(Others + "/teamCreatePanel/teamCreateNameLabel").GetComponent<UILabel>().text = "Owls";
		GameObject.Find(Others + "/teamCreatePanel/teamCreateCommentLabel").GetComponent<UILabel>().text = "夜型";
		Send(Others, "OnCreateTeam");
		server.State.Maintenance = true;
		// Only the create call fails here. Its retry has to be the create call itself, not the
		// earlier list call, for Owls to reach the server.
		Send(Others, "OnCreateConfirmed");
		Recover();
		Assert.Contains(server.State.Guilds, g => (string)g["name"] == "Owls");
	}

	[Fact]
	public void TeamEventShowsThePlayersAndTheTeamsScores()
	{
		// The event is held and the player's points are set before the scene loads, so the first
		// fetch returns them.
		TeamScenes.HoldTeamEvent(server.State);
		LogIn(Eagles, 3);
		Record(WebAPIManager.GetInstance().CharacterInfo.Id)["teamEventPp"] = 120;
		Eagle.SceneSelector.LoadTeamEvent();
		Settle();
		Assert.Equal("120", Text("Controller/individualInfoView/totalPlayerPpLabel"));
		// 120 PP plus the 380 still needed puts this reward at 500 PP.
		Assert.Equal("次の報酬まであと380PP", Text("Controller/individualInfoView/nextRewardLabel"));
		Assert.Equal("200", Text("Controller/sectionInfoView/sectionPpLabel"));
		Assert.Equal("2", Text("Controller/sectionInfoView/sectionPlayerCountLabel"));
		// The team's TEP, not its PP (200), behind Hawks.
		Assert.Equal("120", Text("Controller/teamInfoView/fixedTepLabel"));
		// The team column shows TEP 120, not the 200 PP total, and ranks Eagles second.
		Assert.Equal("2", Text("Controller/teamInfoView/rankingLabel"));
	}

	[Fact]
	public void AHoleOfTheTargetCourseShowsThePointsThenEachRewardReached()
	{
		const string result = "GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Team Event Single Play Result(Clone)";
		TeamScenes.HoldTeamEvent(server.State);
		LogIn(Eagles, 3);
		var player = Record(WebAPIManager.GetInstance().CharacterInfo.Id);
		// 99 PP and 499 TEP are each one point short of the rewards checked below, so any positive
		// hole score crosses both.
		player["teamEventPp"] = 99;
		var eagles = server.State.Guilds.Single(g => (int)g["id"] == Eagles);
		eagles["teamEventTep"] = 499;
		// Straight from home, the team event's screen unopened.
		GolfTests.PlayHole1();
		// Shoots until the result shows. Each wait allows 1000 frames for the ball to be ready
		// again or for the result to appear.
		while (!GolfTests.ResultShown())
		{
			GolfTests.Shoot();
			Assert.True(EngineHost.RunUntil(() => GolfTests.IsReady() || GolfTests.ResultShown(), 1000));
		}
		var touch = GameObject.Find("GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Screen Touch UI(Clone)");
		// Two presses move past the screens that come before the team event result.
		touch.SendMessage("OnPress", true);
		touch.SendMessage("OnPress", true);
		Settle();
		// The hole's play points count for both, on the server too.
		int pp = (int)server.State.UnlockedHoles.Find(h => (int)h["masterHoleCode"] == 1 && (int)h["characterId"] == (int)player["id"])["playPointsRecord"];
		// The hole's points, read from the server's unlocked hole record, are added both to the
		// player's PP and to the team's TEP.
		Assert.Equal(pp.ToString(), Text(result + "/scoreRoot/totalPp"));
		Assert.Equal(pp.ToString(), Text(result + "/scoreRoot/totalTep"));
		Assert.Equal(99 + pp, (int)player["teamEventPp"]);
		Assert.Equal(499 + pp, (int)eagles["teamEventTep"]);
		// Notifying the team posts a fixed message to the team chat.
		Send(result, "OnNotify");
		Assert.Equal("チームイベントでポイントを獲得しました！", (string)server.State.GuildMessages.Last()["message"]);
		// Rewards show one at a time, the player's PP reward first and then the team's TEP reward.
		// The last OnNext leaves the result, and an NPC window follows.
		Assert.Equal("100PP達成！ 100ゴールド袋を獲得", Text(result + "/rewardRoot/rewardLabel"));
		Send(result, "OnNext");
		Assert.Equal("チーム500TEP達成！ 3スタミナドリンクを獲得", Text(result + "/rewardRoot/rewardLabel"));
		Send(result, "OnNext");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/NPCWindow(Clone)") != null, 100));
	}
}
