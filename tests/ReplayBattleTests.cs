/*
 * Plays the replay battle mode against the test server. A player chooses a hole set, plays it
 * alone so that a record is saved, and a second player then plays against that record.
 * OpenHoleSetSelect logs a player in and waits for the hole set buttons. StartAlone chooses a set
 * and confirms playing alone up to the first address. PlayToTheCup shoots until the hole result UI
 * shows. The tests then check the CharacterHoleInfo shared through SharedObjectManager, the
 * stamina on both the server and the client, and the battles and records in server.State.
 */
using System;
using Eagle;
using Example;
using LitJson;
using Server;
using Solleren.Eagle.Network;
using UnityEngine;
using Xunit;

public class ReplayBattleTests : GameTest
{
	const string Hud = "ReplayHoleSetSelectHUD(Clone)/";
	/// <summary>
	/// The confirm panel that offers playing alone; its Oneself Button starts the hole.
	/// </summary>
	const string Dialog = Hud + "2D UI Objects/2D UI Camera/Confirm Dialog Anchor(Clone)/Play Data Entry Panel/";

	/// <summary>
	/// Reading or writing this changes the server's copy of the character directly. The client's
	/// copy in WebAPIManager is separate and only follows after a reply.
	/// </summary>
	JsonData Character
	{
		get { return server.State.Characters[0]; }
	}

	// A player logs in, goes home and opens the hole set select.
	void OpenHoleSetSelect()
	{
		Players.Add(server.State, "device/battler", 700);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/battler");
		TitleTests.StartAndApprove();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
		SceneSelector.LoadReplayHoleSetSelect();
		// The buttons are built after the scene loads, so the first button appearing marks the
		// screen as ready.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Hud + "holeSetButtonTable/Hole Set Button(Clone)") != null, 100));
	}

	/// <summary>
	/// Unlike the Tap in the other test classes, this sends the message without running any steps.
	/// </summary>
	static void Tap(string path, string message = "OnClick")
	{
		GameObject.Find(path).SendMessage(message);
	}

	[Fact]
	public void HoleSetWithoutOpponentIsPlayedAloneAfterTheConfirm()
	{
		OpenHoleSetSelect();
		// The second button is a set with no opponent; its label shows the course and hole.
		var label = GameObject.Find(Hud + "holeSetButtonTable").GetComponentsInChildren<HoleSetButton>()[1].transform.Find("holeSetLabel");
		Assert.Equal("風の渓谷 1H", label.GetComponent<UILabel>().text);
		StartAlone(2);

		Assert.True(GameMode.IsReplayBattle);
		var hole = SharedObjectManager.Get<CharacterHoleInfo>();
		// When played alone, ParentBattleId stays 0. Starting costs 5 stamina: the refused-start
		// test sees 20 before and 15 after.
		Assert.Equal(10, hole.MasterHoleCode);
		Assert.Equal(0, hole.ParentBattleId);
		Assert.Equal((int)Character["id"], hole.PlayRecordInfo.CharacterId);
		Assert.Equal(15, (int)Character["stamina"]);
		Assert.Equal(15, WebAPIManager.GetInstance().CharacterInfo.Stamina);
	}

	[Fact]
	public void HoleSetWithOpponentGoesToTheMatching()
	{
		// The seed holds another player's battle on the first hole set.
		OpenHoleSetSelect();
		// The first button is the set that holds another player's battle.
		Tap(Hud + "holeSetButtonTable/Hole Set Button(Clone)");

		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "ReplayBattleMatching", 100));
		var hole = SharedObjectManager.Get<CharacterHoleInfo>();
		// Matching takes the other player's battle as the parent and the second replay battle in
		// server.State as its own.
		Assert.Equal(900, hole.ParentBattleId);
		Assert.Equal((int)server.State.ReplayBattles[1]["id"], hole.ReplayBattleId);
		Assert.Equal(1, hole.HoleSetCode);
	}

	[Fact]
	public void HoleSetWithShortStaminaCreatesNoBattle()
	{
		OpenHoleSetSelect();
		// Only the client's copy is lowered, so the client refuses. The server keeps its one
		// battle and no confirm dialog is built.
		WebAPIManager.GetInstance().CharacterInfo.Stamina = 3;
		Tap(Hud + "holeSetButtonTable/Hole Set Button(Clone)");
		// One step lets any dialog the click would open appear before the checks.
		EngineHost.Step();

		Assert.Single(server.State.ReplayBattles);
		Assert.Null(GameObject.Find(Dialog));
	}

	[Fact]
	public void HoleSetStartRefusedByTheServerSpendsNoStaminaAndIsRetried()
	{
		OpenHoleSetSelect();
		GameObject.Find(Hud + "holeSetButtonTable").GetComponentsInChildren<HoleSetButton>()[1].SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Dialog + "Oneself Button") != null, 100));
		// The stamina was spent elsewhere meanwhile: the server refuses the start.
		Character["stamina"] = 2;
		Tap(Dialog + "Oneself Button");
		const string close = Hud + "2D UI Objects/2D UI Camera/Close Dialog UI(Clone)/closeButton";
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(close) != null, 100));
		Assert.Equal(20, WebAPIManager.GetInstance().CharacterInfo.Stamina);

		// The server's stamina is restored before the close button is tapped. The retry that
		// closing starts then succeeds and spends the 5.
		Character["stamina"] = 20;
		Tap(close);
		Assert.True(EngineHost.RunUntil(GolfTests.IsReady, 600));
		Assert.Equal(15, WebAPIManager.GetInstance().CharacterInfo.Stamina);
	}

	[Fact]
	public void ClassRewardWindowOpensOnceAndShowsAClassRewards()
	{
		OpenHoleSetSelect();
		const string Window = Hud + "classRewardWindow/";
		// Three steps let the class reward window, which opens on its own, lay out its cards and
		// marker.
		EngineHost.Step();
		EngineHost.Step();
		EngineHost.Step();
		// The player's class D is marked: the marker stands on the first card.
		Assert.Equal(GameObject.Find(Window + "Class Set Root/classCardTable/Class Reward Card(Clone)").transform.position, GameObject.Find(Window + "Class Set Root/Class Marker(Clone)").transform.position);
		// The third card is class B's, as the detail title confirms.
		GameObject.Find(Window + "Class Set Root/classCardTable").GetComponentsInChildren<ClassRewardCard>()[2].SendMessage("OnClick");
		EngineHost.Step();

		Assert.Equal("Class Bの報酬", GameObject.Find(Window + "rewardDetailRoot/title").GetComponent<UILabel>().text);
		Assert.Equal("1000", GameObject.Find(Window + "rewardDetailRoot/rewardTable/Reward Item Card(Clone)/amountLabel").GetComponent<UILabel>().text);
		Assert.NotNull(GameObject.Find(Window + "rewardDetailRoot/rewardTable/Reward Equipment Card(Clone)"));
		// The return key closes the window; the next visit does not open it again.
		Tap("ReplayHoleSetSelectHUD(Clone)", "OnPressReturnButton");
		Assert.Null(GameObject.Find(Window));
		// Loading the scene again must not reopen the window once it has been closed.
		SceneSelector.LoadReplayHoleSetSelect();
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Hud + "holeSetButtonTable/Hole Set Button(Clone)") != null, 100));
		Assert.Null(GameObject.Find(Window));
	}

	/// <summary>
	/// PlayToTheCup treats this UI appearing as the end of the hole.
	/// </summary>
	const string HoleResult = "GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Replay Battle Hole Result UI(Clone)";

	// Chooses the hole set (its button from 1) and plays it alone up to the first address.
	void StartAlone(int button)
	{
		var buttons = GameObject.Find(Hud + "holeSetButtonTable").GetComponentsInChildren<HoleSetButton>();
		buttons[button - 1].SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Dialog + "Oneself Button") != null, 100));
		Tap(Dialog + "Oneself Button");
		Assert.True(EngineHost.RunUntil(GolfTests.IsReady, 600));
	}

	// The player addresses the ball, not the replayed opponent.
	internal static bool PlayersTurn()
	{
		// IsReady alone would also be true when the replayed opponent addresses the ball; the
		// Player's IsReplay flag tells the two apart.
		return GolfTests.IsReady() && !((GolfCourseController)UnityEngine.Object.FindObjectOfType(typeof(GolfCourseController))).Player.IsReplay;
	}

	// Plays the hole to the cup, the replayed opponent in turn; the strokes.
	static int PlayToTheCup()
	{
		int strokes = 0;
		// Each pass shoots once for the player and then waits for the player's next turn or the
		// result. The opponent's replayed shots play out during the wait, so only the player's
		// strokes are counted. For example, three passes return 3.
		while (GameObject.Find(HoleResult) == null)
		{
			GolfTests.Shoot();
			strokes++;
			Assert.True(EngineHost.RunUntil(() => PlayersTurn() || GameObject.Find(HoleResult) != null, 3000));
		}
		return strokes;
	}

	[Fact]
	public void HolePlayedAloneSavesItsRecordForOthers()
	{
		OpenHoleSetSelect();
		StartAlone(2);
		int strokes = PlayToTheCup();

		// The record saved is the hole's play as the server reads it back.
		var saved = HolePlayRecordInfo.Create(server.State.ReplayBattles[1]["records"]["10"]);
		var played = GolfEngine.Scorerer.GetHoleRecord();
		Assert.Equal(strokes, saved.GetStrokeCount());
		Assert.Equal(played.GetLatestShotRecord().PathData.GetLast().point, saved.ShotRecords[saved.ShotRecords.Count - 1].GetRecordShot().GetLast().point);
		Assert.Equal(SharedObjectManager.Get<CharacterHoleInfo>().GreenType, saved.CupPosition);
		// The record holds no name. The battle test names the character on the server instead, and
		// the enemy label shows that name.
		Assert.Equal("", saved.CharacterName);
		Assert.NotNull(saved.CharacterEquipmentInfo.Club.MainCharacterItem);
	}

	[Fact]
	public void BattleHoleAgainstAReplayedOpponentIsWonByFewerStrokes()
	{
		// The opponent plays the set alone first: its record is saved on the server.
		OpenHoleSetSelect();
		StartAlone(2);
		int opponentStrokes = PlayToTheCup();
		// The name is set after the record is saved, yet the second player's enemy label shows it.
		server.State.Characters[0]["name"] = "Rival";
		// As if five penalty strokes had come before its last shot.
		server.State.ReplayBattles[1]["records"]["10"]["shotRecords"][opponentStrokes - 1]["shotNumber"] = opponentStrokes + 5;

		// The engine restarts for the second player, but server.State is kept, so the first
		// player's record is there to play against.
		EngineHost.Reset();
		EngineHost.SceneLoaded = SceneMap.Load;
		Players.Add(server.State, "device/second", 700);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/second");
		TitleTests.StartAndApprove();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
		SceneSelector.LoadReplayHoleSetSelect();
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Hud + "holeSetButtonTable/Hole Set Button(Clone)") != null, 100));
		// No Oneself Button is tapped here: with a record on the set, the click leads straight to
		// the hole.
		GameObject.Find(Hud + "holeSetButtonTable").GetComponentsInChildren<HoleSetButton>()[1].SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(PlayersTurn, 600));
		Assert.Equal("Rival", GameObject.Find("GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Golf Player Info UI(Clone)/Enemy/Name").GetComponent<UILabel>().text);
		PlayToTheCup();

		// The opponent's shots were replayed to its last; the player, playing as it did less the
		// penalties, wins.
		var opponent = ((GolfCourseController)UnityEngine.Object.FindObjectOfType(typeof(GolfCourseController))).PlayerList.Find(p => p.IsReplay);
		Assert.True(opponent.GolfBall.IsCupIn());
		Assert.Equal(opponentStrokes + 5, opponent.ReplayData.GetCurrentShotRecord().ShotNumber);
		var result = HoleResultInfo.Total();
		Assert.True(result.IsPlayerWin);
		// With opponentStrokes of 4, the replay's last shot is number 9 and EnemyScore must be 6.
		Assert.Equal(opponentStrokes + 5 - 3, result.EnemyScore);
		Assert.Equal("Win", GameObject.Find(HoleResult + "/resultSprite").GetComponent<UISprite>().spriteName);
		var character = server.State.Characters[1];
		// Characters[1] belongs to the second player; the win gives it 300 rank points, which the
		// prize screen shows as +300pt.
		Assert.Equal(300, (int)character["rankPoints"]);
		// The taps: the issue, the class, the prize.
		var touch = GameObject.Find("GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Screen Touch UI(Clone)");
		// Each press moves on one result screen: the first shows the issue result, and two more
		// reach the prize.
		touch.SendMessage("OnPress", true);
		Assert.Equal("Win", GameObject.Find("GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Issue Result UI(Clone)/Result").GetComponent<UISprite>().spriteName);
		touch.SendMessage("OnPress", true);
		touch.SendMessage("OnPress", true);
		Assert.Equal("+300pt", GameObject.Find("GolfCourseHUD(Clone)/2D UI Objects/2D UI Camera/Prize Result UI(Clone)/pointsLabel").GetComponent<UILabel>().text);
	}
}
