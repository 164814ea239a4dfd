/*
 * xUnit tests of single play on the golf course, along with the helpers the event tests reuse:
 * PlayHole1 reaches the first address on hole 1, IsReady tells when a shot can be made, Shoot
 * presses the shot gauge as a finger would, and ResultShown finds the single play result. Each
 * test logs in as the player the constructor adds and walks the hole select by tapping objects by
 * path. It steps the engine with EngineHost.RunUntil until the wanted state holds, then checks the
 * engine's shot records, the UI and the server's state. Shoot reads the gauge and presses its
 * button, so it must only be called while IsReady is true.
 */
using System;
using System.Linq;
using Eagle;
using Example;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Server;
using Solleren.Eagle.Network;
using UnityEngine;
using Xunit;

public class GolfTests : GameTest
{
	/// <summary>
	/// Root of the shot gauge inside the course HUD; the gauge's button, bar and pointers are found
	/// under it.
	/// </summary>
	const string Gauge = "GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Shot Gauge UI(Clone)";

	public GolfTests()
	{
		Players.Add(server.State, "device/golfer", 700);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/golfer");
	}

	static void Tap(string path, string message = "OnClick")
	{
		GameObject.Find(path).SendMessage(message);
	}

	// Logs in unless at the main menu, waits for its unlocked holes and opens the course's hole select.
	static void OpenHoleSelect()
	{
		// Callers may already be at the main menu; the title is only passed through from
		// elsewhere.
		if (Application.loadedLevelName != "MainMenu") TitleTests.StartAndApprove();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu" && CharacterHoleInfo.GetUnlockedHoleCodes().Count > 0, 100));
		SceneSelector.LoadCourseSelect();
		Tap("Controller/Course1");
		// One Step lets the course's hole buttons appear before callers tap them.
		EngineHost.Step();
	}

	// Hole 1 on its first green, up to the first address.
	internal static void PlayHole1()
	{
		OpenHoleSelect();
		Tap("Controller/normalHoleRoot/Hole1");
		Tap("Controller/holeDetailDialog/PlayButton");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GolfCourse", 100));
		SharedObjectManager.Get<CharacterHoleInfo>().GreenType = 1;
		Assert.True(EngineHost.RunUntil(IsReady, 600));
	}

	// The player addresses the ball: the shot button shows.
	internal static bool IsReady()
	{
		return GameObject.Find(Gauge + "/Shot Gauge Button Anchor/Shot Gauge Button Panel/Shot Button") != null;
	}

	/// <summary>
	/// Returns the bar's fillAmount for "gauge" and the local x of any other part; Shoot compares
	/// the power pointer's x directly with the fill, so both are read on one scale.
	/// </summary>
	static float GaugeValue(string part)
	{
		return part == "gauge" ? GameObject.Find(Gauge + "/gauge").GetComponent<UIFilledSprite>().fillAmount
			: GameObject.Find(Gauge + "/" + part).transform.localPosition.x;
	}

	// Presses the gauge as a finger would: at the hinted power less the shortfall, then at the
	// impact zone's centre, or lets the impact pointer run out.
	internal static void Shoot(float shortfall = 0f, bool hitImpact = true)
	{
		// For example, a hint at 0.8 with a shortfall of 0.04 presses at the first fill of at
		// least 0.76, which may overshoot by one step's growth.
		float power = GaugeValue("powerAssistPointer") - shortfall;
		// The first press starts the bar filling and the second sets the power; for clubs other
		// than the putter, a third sets the impact once the position pointer is within 0.02 of
		// centre.
		Tap("GolfCourseHUD(Clone)", "OnPressShotGaugeButton");
		Assert.True(EngineHost.RunUntil(() => GaugeValue("gauge") >= power, 100));
		Tap("GolfCourseHUD(Clone)", "OnPressShotGaugeButton");
		// A putter takes no impact press, and with hitImpact false the pointer is left to run out,
		// giving the worst hit.
		if (hitImpact && GolfEngine.Player.CurrentClub.IsPutter() == false)
		{
			Assert.True(EngineHost.RunUntil(() => Math.Abs(GaugeValue("positionPointer")) < 0.02f, 100));
			Tap("GolfCourseHUD(Clone)", "OnPressShotGaugeButton");
		}
		// Returns once the shot button is gone and the shot is under way; callers wait for the
		// next address or a result.
		Assert.True(EngineHost.RunUntil(() => !IsReady(), 100));
	}

	internal static bool ResultShown()
	{
		return GameObject.Find("GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Single Play Result(Clone)") != null;
	}

	[Fact]
	public void ChoosingAndConfirmingAHoleOpensTheGolfCourse()
	{
		OpenHoleSelect();
		// Hole 2 is locked: its tap opens nothing.
		Tap("Controller/normalHoleRoot/Hole2");
		Assert.Null(GameObject.Find("Controller/holeDetailDialog"));
		Tap("Controller/normalHoleRoot/Hole1");
		Assert.Equal("3", GameObject.Find("Controller/holeDetailDialog/holePar").GetComponent<UILabel>().text);
		Tap("Controller/holeDetailDialog/PlayButton");

		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GolfCourse", 100));
		Assert.True(GameMode.IsSinglePlay);
		Assert.Equal(1, SharedObjectManager.Get<CharacterHoleInfo>().MasterHoleCode);
	}

	[Fact]
	public void TheRightArrowGoesToTheNextAreaThatHasAnUnlockedHole()
	{
		// Area 2's hole 10 is unlocked, area 1's hole 2 is not.
		server.State.UnlockedHoles.Add(State.HoleRecord((int)server.State.Characters[0]["id"], 10));
		OpenHoleSelect();
		Tap("Controller/rightArrow", "OnClickRightButton");
		EngineHost.Step();

		Assert.Equal("エリア2", GameObject.Find("Controller/areaNumberLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void AHolePlayedToTheCupSendsItsStrokesAndUnlocksTheNext()
	{
		PlayHole1();
		int strokes = 0;
		while (!ResultShown())
		{
			Shoot();
			strokes++;
			// Each shot ends at the next address or at the result, whichever comes first.
			Assert.True(EngineHost.RunUntil(() => IsReady() || ResultShown(), 1000));
		}

		// The server's record for hole 1 holds the strokes sent, and hole 2 now has a record,
		// meaning it is unlocked.
		var hole = server.State.UnlockedHoles.Find(h => (int)h["masterHoleCode"] == 1);
		Assert.Equal(strokes, (int)hole["strokeRecord"]);
		Assert.Contains(server.State.UnlockedHoles, h => (int)h["masterHoleCode"] == 2);
		Assert.Equal(strokes.ToString(), GameObject.Find("GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Single Play Result(Clone)/strokeLabel").GetComponent<UILabel>().text);
		// The second tap shows the unlocked hole's window, then goes back to the hole select.
		var touch = GameObject.Find("GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Screen Touch UI(Clone)");
		touch.SendMessage("OnPress", true);
		touch.SendMessage("OnPress", true);
		const string back = "GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/NPCWindow(Clone)/Back/Button";
		// The back button is waited on until its UIButtonMessage has a target, so the tap is not
		// sent before the window has set it up.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(back) != null && GameObject.Find(back).GetComponent<UIButtonMessage>().target != null, 100));
		Tap(back);
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "HoleSelect", 10));
	}

	[Fact]
	public void ABallOutOfBoundsCostsAStrokeAndIsPlayedAgainFromWhereItWas()
	{
		PlayHole1();
		var tee = GolfEngine.Player.GolfBall.ShotPosition;
		// The impact pointer runs out: the worst hit, far off line.
		Shoot(0f, false);
		Assert.True(EngineHost.RunUntil(IsReady, 1000));

		var record = GolfEngine.Scorerer.GetHoleRecord();
		// After one real shot the count is 3: shot record 0 lies out of bounds, record 1 was not
		// played by the player, and the ball is back where it was hit from.
		Assert.Equal(3, record.StrokeCount);
		Assert.True(GroundTypeHelper.IsOutObBoundGround(record.GetShotRecord(0).GroundType));
		Assert.False(record.GetShotRecord(1).IsPlayerShot);
		Assert.Equal(tee, GolfEngine.Player.GolfBall.transform.position);
	}

	[Fact]
	public void ABallByTheCupIsPuttedInForThePlayer()
	{
		PlayHole1();
		Shoot();
		Assert.True(EngineHost.RunUntil(IsReady, 1000));
		// The putt stops short, by the cup.
		Shoot(0.04f);
		Assert.True(EngineHost.RunUntil(() => GolfEngine.Player.IsAutoPutting, 1000));
		Assert.True(EngineHost.RunUntil(ResultShown, 1000));

		var record = GolfEngine.Scorerer.GetHoleRecord();
		// 3 strokes: the first shot, the short putt, and the putt played for the player.
		Assert.Equal(3, record.StrokeCount);
		Assert.Equal(GroundType.Cup, record.GetLatestShotRecord().GroundType);
	}

	[Fact]
	public void ACurveBeyondThePlayersControlIsRefusedAndASkillCostsItsMp()
	{
		PlayHole1();
		const string hud = "GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/";
		Tap(hud + "Curve Type Select UI(Clone)");
		Tap(hud + "Curve Type Table UI(Clone)/Buttons/フック");
		// Hook is refused and the curve stays at code 0; draw is allowed and gives code 1.
		Assert.Equal(0, GolfEngine.Player.ShotCurveType.code);
		Tap(hud + "Curve Type Table UI(Clone)/Buttons/ドロー");
		Assert.Equal(1, GolfEngine.Player.ShotCurveType.code);

		Tap(hud + "Skill Select UI(Clone)");
		Tap(hud + "Skill Select View(Clone)/Buttons/マジックストップ");
		// 70 is the player's MP once the skill's cost has been paid.
		Assert.Equal(70, GolfEngine.Player.Mp);
		// The skill stops the wind once its cut-in has played.
		Assert.True(EngineHost.RunUntil(() => GolfEngine.WindVelocity == 0f, 100));
	}

	// The next state's action: it reads the index as it is entered.
	class ReadIndex : FsmStateAction
	{
		public FsmInt index;
		public int read;

		/// <summary>
		/// Copies the value on entry, so the test sees what the index held as the state began.
		/// </summary>
		public override void OnEnter() { read = index.Value; }
	}

	[Fact]
	public void TheTutorialsSkillCheckStoresTheSkillBeforeItsStateGoesOn()
	{
		PlayHole1();
		TutorialManager.Instance.StartTutorial(TutorialStepID.GolfPlayTips);
		Fsm fsm = TutorialManager.Instance.Fsm.Fsm;
		// The check runs inside the tutorial's own Fsm, which is given the course HUD under this
		// variable name before the state is entered.
		fsm.GetFsmObject("GolfCourseHUD Component").Value = UnityEngine.Object.FindObjectOfType<GolfCourseHUD>();
		var index = new FsmInt();
		// The check writes the skill's index into index and sends SKILL or NONE; only SKILL leads
		// on to the reading state.
		var check = new FsmState(new HasAvailableSkill { setValue = index, isTrue = new FsmEvent("SKILL"), isFalse = new FsmEvent("NONE") });
		var next = new ReadIndex { index = index };
		check.Transitions["SKILL"] = new FsmState(next);

		fsm.Enter(check);
		// 1 shows that the index was stored before the transition entered the next state.
		Assert.Equal(1, next.read);
	}

	[Fact]
	public void AHoleNeedsItsStaminaToStart()
	{
		server.State.Characters[0]["stamina"] = 2;
		OpenHoleSelect();
		Tap("Controller/normalHoleRoot/Hole1");
		Tap("Controller/holeDetailDialog/PlayButton");
		// Runs the full 30 with no early end, giving the refused start time to show its dialog.
		EngineHost.RunUntil(() => false, 30);

		Assert.Equal("HoleSelect", Application.loadedLevelName);
		Assert.Equal("スタミナが5必要です。", GameObject.Find("Controller/2D UI Objects/2D UI Camera/YesNo Dialog UI(Clone)/messageLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void AStartCountsTheStaminaRecoveredSinceItWasSpent()
	{
		OpenHoleSelect();
		// 2 points counted 250 s ago are 4 now, short of hole 1's 5: the server refuses.
		var character = server.State.Characters[0];
		character["stamina"] = 2;
		// The timestamp comes from the local clock, in the format the server reads.
		character["staminaUpdatedAt"] = DateTime.Now.AddSeconds(-250).ToString("yyyy/MM/dd HH:mm:ss");
		Tap("Controller/normalHoleRoot/Hole1");
		Tap("Controller/holeDetailDialog/PlayButton");
		const string close = "GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Close Dialog UI(Clone)/closeButton";
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(close) != null, 300));

		// Counted 370 s ago they are 5: the retry starts the hole and spends them all.
		character["staminaUpdatedAt"] = DateTime.Now.AddSeconds(-370).ToString("yyyy/MM/dd HH:mm:ss");
		Tap(close);
		// A new hole session marks the start the server accepted.
		Assert.True(EngineHost.RunUntil(() => server.State.HoleSessions.Count == 1, 100));
		Assert.Equal(0, (int)character["stamina"]);
	}
}
