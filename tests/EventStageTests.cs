/*
 * xUnit tests that drive the game through the trial event's map and stages, its boss battle, the
 * distance challenge and the nightmare event, against a server state set up in the constructor.
 * Each test first seeds that state, for example with Cleared's stage logs, then logs in and opens
 * a scene. It taps UI objects by their hierarchy path and steps the engine with
 * EngineHost.RunUntil until a condition holds. Then it asserts on labels, sprites, shared hole
 * info and the server's records. Helpers such as PlayStage2, PlayThroughResult, StartNightmare,
 * Restart and Answer chain these steps, and each one must be called in the scene whose paths it
 * looks up.
 */
using System;
using Eagle;
using Example;
using LitJson;
using Server;
using Solleren.Eagle.Network;
using UnityEngine;
using Xunit;

public class EventStageTests : GameTest
{
	/// <summary>
	/// Path prefix of the map's scrolling panel, under which each stage's button is built as
	/// Stage&lt;n&gt;/Stage Button(Clone).
	/// </summary>
	const string Map = "Controller/mapDraggablePanel/";
	/// <summary>
	/// Path prefix under the trial result HUD's camera, holding the result screens and the next
	/// button they share.
	/// </summary>
	const string Result = "TrialStageResultHUD(Clone)/ui2dCamera/";

	/// <summary>
	/// Two players, the second renamed Mate, both given guild 1, the team the ranking check expects
	/// the mate in; the saved login id makes the title log in as the first.
	/// </summary>
	public EventStageTests()
	{
		Players.Add(server.State, "device/trial", 700);
		Players.Add(server.State, "device/mate", 700);
		server.State.Characters[1]["name"] = "Mate";
		foreach (var character in server.State.Characters)
		{
			character["guildId"] = 1;
		}
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/trial");
	}

	/// <summary>
	/// Adds a Cleared log in trial event 1 for the character at that index of
	/// server.State.Characters; for example, Cleared(0, 1, 3) marks the player's round 1 stage 3.
	/// It only changes the server's state, so it must run before OpenMap loads the map.
	/// </summary>
	void Cleared(int character, int round, int stage)
	{
		var log = StandInServer.Obj();
		log["characterId"] = server.State.Characters[character]["id"];
		log["trialEventCode"] = 1;
		log["trialEventRound"] = round;
		log["trialEventStageNumber"] = stage;
		log["state"] = "Cleared";
		server.State.TrialStageLogs.Add(log);
	}

	/// <summary>
	/// Sends the message to the object at the path; a path that finds nothing makes the call throw,
	/// which fails the test.
	/// </summary>
	static void Tap(string path, string message = "OnClick")
	{
		GameObject.Find(path).SendMessage(message);
	}

	/// <summary>
	/// Text of the UILabel at the path; like Tap, it throws if the object or its label is missing.
	/// </summary>
	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	// Logs in and opens the trial event's map.
	static void OpenMap()
	{
		TitleTests.StartAndApprove();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
		SceneSelector.LoadTrialEvent();
		// The first stage's button is only built once the map has its data, so its presence marks
		// the map as ready for taps.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Map + "Stage1/Stage Button(Clone)") != null, 100));
	}

	[Fact]
	public void TheMapShowsTheRoundsStagesAndPlaysTheCurrentOne()
	{
		// Round 1 done and the first stage of round 2: the player is on round 2's second stage.
		Cleared(0, 1, 1);
		// Round 1's stage 2 has no log for this player, yet the assertions below still expect
		// round 2 as the current round.
		Cleared(0, 1, 3);
		Cleared(0, 2, 1);
		Cleared(1, 1, 2);
		OpenMap();
		// 50 is the starting tee count, which the stage-clearing test below sees rise by its ×10
		// to 60.
		Assert.Equal("2", Text("Controller/roundCountLabel"));
		Assert.Equal("50", Text("Controller/Tee Header/normalTeeLabel"));
		// Stage 1 shows as done, stage 2 as the current one with its highlight, and stage 3 as not
		// yet reached.
		Assert.Equal("Icon On", GameObject.Find(Map + "Stage1/Stage Button(Clone)/stageIcon").GetComponent<UISprite>().spriteName);
		Assert.True(GameObject.Find(Map + "Stage2/Stage Button(Clone)/iconOnBg").activeSelf);
		Assert.Equal("Icon Off", GameObject.Find(Map + "Stage3/Stage Button(Clone)/stageIcon").GetComponent<UISprite>().spriteName);
		// The mate, a round behind, is ranked second.
		Tap("Controller/Team Member Button");
		Assert.Equal("Mate", Text("Controller/teamRankingDialog/rankTable/Ranking Card(Clone)/nameLabel"));

		Tap(Map + "Stage2/Stage Button(Clone)");
		Assert.Equal("条件1：3打以内でカップイン", Text("Controller/holeDetailDialog/clearConditionLabel"));
		Tap("Controller/holeDetailDialog/playButton");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GolfCourse", 100));
		// The hole info handed to the course carries the round and stage chosen on the map, here
		// round 2 and stage 2.
		Assert.True(GameMode.IsTrialStage);
		var hole = SharedObjectManager.Get<CharacterHoleInfo>();
		Assert.Equal(2, hole.TrialEventRoundCount);
		Assert.Equal(2, hole.TrialEventStageNumber);
	}

	// Opens the map on round 1 with its first stage cleared, and plays stage 2 (a 30 second time
	// limit, 4 strokes) from its start on the fairway, up to the first address.
	void PlayStage2()
	{
		Cleared(0, 1, 1);
		OpenMap();
		Tap(Map + "Stage2/Stage Button(Clone)");
		Tap("Controller/holeDetailDialog/playButton");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GolfCourse", 100));
		// Set once the course scene has loaded and before the first address, so the stage is
		// played on the first green.
		SharedObjectManager.Get<CharacterHoleInfo>().GreenType = 1;
		Assert.True(EngineHost.RunUntil(GolfTests.IsReady, 600));
		// The ball starts 60 along z, on the fairway rather than at the tee.
		Assert.Equal(new Vector3(0, 0, 60), GolfEngine.Player.GolfBall.ShotPosition);
	}

	/// <summary>
	/// The result HUD's root; its appearance ends the stage's play.
	/// </summary>
	static bool ResultShown()
	{
		return GameObject.Find("TrialStageResultHUD(Clone)") != null;
	}

	// Plays to the cup, leaves that many of the result's screens by their next buttons and waits for
	// the next one's.
	static void PlayThroughResult(int screens)
	{
		// Shoots until the result HUD appears; each shot waits for either the next address or the
		// HUD, so a holed shot leaves the loop without a further Shoot.
		while (GameObject.Find("TrialStageResultHUD(Clone)") == null)
		{
			GolfTests.Shoot();
			Assert.True(EngineHost.RunUntil(() => GolfTests.IsReady() || GameObject.Find("TrialStageResultHUD(Clone)") != null, 1000));
		}
		// The extra Step after each tap lets the screen change before the next wait, which looks
		// for a button with the same name.
		for (int i = 0; i < screens; i++)
		{
			Assert.True(EngineHost.RunUntil(() => GameObject.Find(Result + "Next Screen Button(Clone)") != null, 1000));
			Tap(Result + "Next Screen Button(Clone)");
			EngineHost.Step();
		}
		// Ends with the following screen's next button present but untapped, so the caller can
		// read that screen before going on.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Result + "Next Screen Button(Clone)") != null, 1000));
	}

	[Fact]
	public void AStageClearedOnTheCourseGivesItsTeesAndGoesBackToTheMap()
	{
		PlayStage2();
		// The experience, then the stage's conditions; the tees follow.
		PlayThroughResult(1);
		Assert.Equal("4打以内でカップイン", Text(Result + "Trial Event Stage Result(Clone)/Condition1/termLabel"));
		Assert.True(GameObject.Find(Result + "Trial Event Stage Result(Clone)/Condition1/achievedMarkRoot").activeSelf);
		PlayThroughResult(1);
		Assert.Equal("×10", Text(Result + "Trial Event Ep Get Dialog(Clone)/teeLabel"));
		Tap(Result + "Next Screen Button(Clone)");
		// The last next button leaves the result for the TrialEvent scene, which is the map.
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "TrialEvent", 100));
		// 60 is the 50 tees the map showed plus this stage's ×10.
		Assert.Equal(60, (int)server.State.Users[0]["ep"]);
		Assert.Contains(server.State.TrialStageLogs, log => (int)log["trialEventStageNumber"] == 2 && (string)log["state"] == "Cleared");
		// Stage 3's current marker appears only after the map has rebuilt from the server's new
		// log, hence the wait before its active flag is checked.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Map + "Stage3/Stage Button(Clone)/iconOnBg") != null, 100));
		Assert.True(GameObject.Find(Map + "Stage3/Stage Button(Clone)/iconOnBg").activeSelf);
	}

	[Fact]
	public void AStagePlayedPastItsTimeLimitFailsAndTheMapTellsWhy()
	{
		PlayStage2();
		// The clock runs while the player stands at the ball.
		float end = Time.time + 35f;
		EngineHost.RunUntil(() => Time.time >= end, 10000);
		// Only after that wait are shots played to the cup, so the stage ends with its time
		// condition failed.
		PlayThroughResult(1);
		Assert.Equal("30秒以内にカップイン", Text(Result + "Trial Event Stage Result(Clone)/Condition2/termLabel"));
		Assert.True(GameObject.Find(Result + "Trial Event Stage Result(Clone)/Condition2/failedMarkRoot").activeSelf);
		// No tees: the next button leaves the result.
		Tap(Result + "Next Screen Button(Clone)");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "TrialEvent", 100));
		// Still 50: a failed stage adds no tees.
		Assert.Equal(50, (int)server.State.Users[0]["ep"]);
		Assert.Contains(server.State.TrialStageLogs, log => (string)log["state"] == "Failed");
		// The map plays the event's scenario for a stage failed on time.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/forwardUiCamera/NPCWindow(Clone)") != null, 300));
	}

	[Fact]
	public void TheBossStagesBattleResultWaitsForATapBeforeTheStageIsFinished()
	{
		Cleared(0, 1, 1);
		// With round 1's first two stages cleared, stage 3, the boss stage, is the one to play.
		Cleared(0, 1, 2);
		OpenMap();
		Tap(Map + "Stage3/Stage Button(Clone)");
		Tap("Controller/holeDetailDialog/playButton");
		// The boss stage is a battle, so its course counts as ready on the player's turn rather
		// than when the shot button shows.
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GolfCourse" && ReplayBattleTests.PlayersTurn(), 600));
		// The player's shots in turn with the rival's recorded four.
		while (!ResultShown())
		{
			GolfTests.Shoot();
			// The long limit leaves room for the rival's recorded shots, which are played between
			// the player's.
			Assert.True(EngineHost.RunUntil(() => ReplayBattleTests.PlayersTurn() || ResultShown(), 3000));
		}
		Assert.Equal("Win", GameObject.Find(Result + "issueResultAnchorPrefab(Clone)/resultSprite").GetComponent<UISprite>().spriteName);
		// Nothing is sent till the screen's cover is tapped.
		EngineHost.RunUntil(() => false, 100);
		Assert.DoesNotContain(server.State.TrialStageLogs, log => (int)log["trialEventStageNumber"] == 3);

		// The tap on the cover sends the result; from here the screens go on as in a normal stage.
		Tap("TrialStageResultHUD(Clone)/screenCover");
		PlayThroughResult(1);
		Assert.Equal("ボスに勝つ", Text(Result + "Trial Event Stage Result(Clone)/Condition4/termLabel"));
		Assert.True(GameObject.Find(Result + "Trial Event Stage Result(Clone)/Condition4/achievedMarkRoot").activeSelf);
		Assert.Contains(server.State.TrialStageLogs, log => (int)log["trialEventStageNumber"] == 3 && (string)log["state"] == "Cleared");
		// Past the tees, the map shows the round cleared.
		PlayThroughResult(1);
		// The last next button returns to the map, which shows the clear logo because stages 1 to
		// 3 of round 1 are now cleared.
		Tap(Result + "Next Screen Button(Clone)");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/mapClearLogo") != null, 300));
	}

	[Fact]
	public void TheDistanceChallengeDrivesOnceAgainstTheNextRewardAndKeepsTheBest()
	{
		TitleTests.StartAndApprove();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
		// Opened by JumpScene from the main menu; the goal label only fills in once the event's
		// data has arrived, hence the wait for 150y.
		JumpScene.Jump(JumpScene.SceneName.DriconEvent, "");
		Assert.True(EngineHost.RunUntil(() => Text("Controller/scoreGoalLabel") == "150y", 100));
		Assert.Equal("0y", Text("Controller/scoreCurrentLabel"));
		Tap("Controller/playButton");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GolfCourse", 100));
		Assert.True(EngineHost.RunUntil(GolfTests.IsReady, 600));
		const string label = "GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Shot Distance UI(Clone)/";
		// A single drive: the challenge's result HUD follows it without a further address.
		GolfTests.Shoot();
		// The distance label shows in flight, against the next reward's distance.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(label + "targetLabel") != null, 100));
		Assert.Equal("/150.0 y", Text(label + "targetLabel"));
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("DriconEventResultHUD(Clone)") != null, 1000));

		// The drive's distance is read back from player prefs, where the result has saved it; it
		// must exceed 150 for the reward and new-record checks below.
		float best = PlayerPrefsManager.GetFloat(PlayerPrefsManager.CharacterKey.DriconScore);
		Assert.True(best > 150f);
		// The label appends " y" to the float's default string form, so the expected text is built
		// the same way.
		Assert.Equal(best + " y", Text("DriconEventResultHUD(Clone)/driconScoreView/resultYardsLabel"));
		Assert.True(GameObject.Find("DriconEventResultHUD(Clone)/driconScoreView/newRecordIcon").GetComponent<UISprite>().enabled);
		// The reward reached, then the retry message and the way home.
		const string touch = "DriconEventResultHUD(Clone)/touchScreenMessagePanel";
		// A touch message appears whenever its view is ready: the first tap shows the reward
		// reached, the second shows the retry message and then the home button.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(touch) != null, 200));
		Tap(touch);
		Assert.Equal("150 y", Text("DriconEventResultHUD(Clone)/rewardItemView/goalDistanceLabel"));
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(touch) != null, 200));
		Tap(touch);
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("DriconEventResultHUD(Clone)/homeButtonView/Home Button") != null, 10));
		Tap("DriconEventResultHUD(Clone)/homeButtonView/Home Button");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "DriconEvent", 100));
		// Back in the challenge's scene, the current score shows the best truncated to an int; for
		// example, 163.7 gives "163y".
		Assert.True(EngineHost.RunUntil(() => Text("Controller/scoreCurrentLabel") == (int)best + "y", 100));
	}

	// Logs in while the nightmare event that holds the stage is on, and opens the Nightmare scene as
	// home's banner does: the stage starts with its first hole on the golf course, up to the first address.
	void StartNightmare(int eventCode)
	{
		Players.HoldNightmareEvent(server.State);
		// The first nightmare event row takes the given code, which picks the stage: stage 1 is
		// played over two holes below, and stage 2 with a single stroke.
		server.State.MasterRows("NightmareEventTable")[0]["code"] = eventCode;
		TitleTests.StartAndApprove();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
		SceneSelector.LoadNightmare();
		// The Nightmare scene goes straight to the course, so the wait is for the first address
		// rather than a scene name.
		Assert.True(EngineHost.RunUntil(GolfTests.IsReady, 600));
	}

	static bool NightmareResultShown()
	{
		return GameObject.Find("NightmareResultHUD(Clone)") != null;
	}

	/// <summary>
	/// The same loop as the first part of PlayThroughResult, ending at the nightmare result HUD,
	/// which appears after each hole as well as at the stage's end.
	/// </summary>
	static void PlayToNightmareResult()
	{
		while (!NightmareResultShown())
		{
			GolfTests.Shoot();
			Assert.True(EngineHost.RunUntil(() => GolfTests.IsReady() || NightmareResultShown(), 1000));
		}
	}

	[Fact]
	public void ANightmareStageIsPlayedHoleByHoleWithinItsStrokesAndSavedAsItGoes()
	{
		StartNightmare(1);
		GolfTests.Shoot();
		Assert.True(EngineHost.RunUntil(GolfTests.IsReady, 1000));
		// Progress is saved per shot: after one shot the resume data already holds a stroke count
		// of 1 and exists for stage 1.
		Assert.Equal(1, NightmareResumeData.GetHoleProgressData().strokeCount);
		Assert.True(NightmareResumeData.ExistsResumeData(1));
		PlayToNightmareResult();
		// Strokes taken on hole 1, from which the next hole's counter must start.
		int firstHole = SharedObjectManager.Get<CharacterHoleInfo>().NightmareStageResultData.TotalStrokeCount;
		Assert.Equal("ホール1クリア", Text("NightmareResultHUD(Clone)/resultLabel"));

		// The next hole counts on from the first's strokes.
		Tap("NightmareResultHUD(Clone)");
		Assert.True(EngineHost.RunUntil(GolfTests.IsReady, 600));
		Assert.Equal(2, SharedObjectManager.Get<CharacterHoleInfo>().MasterHoleCode);
		Assert.Equal(2, NightmareResumeData.GetStageRecordData().holeNumber);
		Assert.Equal(firstHole.ToString(), Text("GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Hole Information UI(Clone)/Nightmare Stage Count(Clone)/strokeCountLabel"));
		PlayToNightmareResult();
		Assert.Equal("ステージクリア！", Text("NightmareResultHUD(Clone)/resultLabel"));
		int total = SharedObjectManager.Get<CharacterHoleInfo>().NightmareStageResultData.TotalStrokeCount;
		// The server keys its bests by character id and stage code joined by a colon; for example,
		// id 5 gives "5:1".
		Assert.Equal(total, server.State.NightmareBests[server.State.Characters[0]["id"] + ":1"]);
		// Finishing the stage deletes the resume data.
		Assert.False(NightmareResumeData.ExistsResumeData());
		Tap("NightmareResultHUD(Clone)");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
	}

	[Fact]
	public void ANightmareStageWhoseStrokesRunOutIsLostAndGivenUp()
	{
		StartNightmare(2);
		// Its one stroke falls short of the cup.
		GolfTests.Shoot(0.3f);
		Assert.True(EngineHost.RunUntil(NightmareResultShown, 1000));
		Assert.Equal("ストロークが尽きました", Text("NightmareResultHUD(Clone)/resultLabel"));
		Tap("NightmareResultHUD(Clone)");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
		Assert.False(NightmareResumeData.ExistsResumeData());
	}

	// The game started again, its terms approved before.
	static void Restart()
	{
		// Loads the title scene as a fresh start would; the start sprite marks it as ready to be
		// tapped.
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/StartOKSprite") != null, 300));
		// The terms were approved before, so the start panel leads on without the approval step
		// that StartAndApprove handles.
		Tap("GameStart Panel");
	}

	// Answers the NPC window once it is built (its text, the last part, is in).
	static void Answer(string button)
	{
		const string window = "Controller/2D UI Camera/NPCWindow(Clone)/Dialog Center/Panel/Table/";
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(window + "01Text(Clone)") != null, 100));
		EngineHost.Step();
		var answered = GameObject.Find(window + "00Button Set2(Clone)/" + button);
		answered.SendMessage("OnClick");
		// For a Unity object, == null holds once it is destroyed, so this waits for the window's
		// button to go away after the click.
		Assert.True(EngineHost.RunUntil(() => answered == null, 100));
	}

	[Fact]
	public void AnUnfinishedNightmareIsResumedOrGivenUpAtTheNextStart()
	{
		const string window = "Controller/2D UI Camera/NPCWindow(Clone)/Dialog Center/Panel/Table/";
		StartNightmare(1);
		GolfTests.Shoot();
		Assert.True(EngineHost.RunUntil(GolfTests.IsReady, 1000));

		// At the next start: declined once, then continued.
		Restart();
		// At the restart the unfinished stage is offered again; its text names the stage.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(window + "01Text(Clone)") != null, 100));
		Assert.Contains("ハイナイトメア", Text(window + "01Text(Clone)"));
		Answer("No Button");
		Answer("Yes Button");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GolfCourse" && GolfTests.IsReady(), 600));
		// The resumed hole's counter shows 1, the stroke taken before the restart.
		Assert.Equal("1", Text("GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Hole Information UI(Clone)/Nightmare Stage Count(Clone)/strokeCountLabel"));
		Assert.True(NightmareResumeData.ExistsResumeData(1));

		// At the one after: declined twice, the stage is given up.
		Restart();
		// Two Nos: the second answer gives the stage up, so the game goes to the main menu with
		// the resume data deleted.
		Answer("No Button");
		Answer("No Button");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
		Assert.False(NightmareResumeData.ExistsResumeData());
	}
}
