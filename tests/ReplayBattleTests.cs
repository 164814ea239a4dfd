using System;
using Eagle;
using Example;
using LitJson;
using Server;
using Solleren.Eagle.Network;
using UnityEngine;
using Xunit;

public class ReplayBattleTests : IDisposable
{
	const string Hud = "ReplayHoleSetSelectHUD(Clone)/";
	const string Dialog = Hud + "2D UI Objects/2D UI Camera/Confirm Dialog Anchor(Clone)/Play Data Entry Panel/";

	readonly StandInServer server = new StandInServer();

	public ReplayBattleTests()
	{
		EngineHost.Reset();
		server.Start();
		Environment.SetEnvironmentVariable("EAGLE_API_URL", server.BaseUrl);
		EngineHost.SceneLoaded = SceneMap.Load;
	}

	public void Dispose()
	{
		server.Stop();
	}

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
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Hud + "holeSetButtonTable/Hole Set Button(Clone)") != null, 100));
	}

	static void Tap(string path, string message = "OnClick")
	{
		GameObject.Find(path).SendMessage(message);
	}

	// Another player's finished battle on the hole set: its record of each hole, with the strokes.
	void AddOpponentBattle(int holeSetCode, params int[] strokes)
	{
		var battle = StandInServer.Obj();
		battle["id"] = server.State.NextId();
		battle["characterId"] = 999;
		battle["holeSetCode"] = holeSetCode;
		battle["parentBattleId"] = null;
		battle["started"] = true;
		battle["records"] = StandInServer.Obj();
		var holes = server.State.HoleSetHoles(holeSetCode);
		for (int i = 0; i < holes.Count; i++)
		{
			var record = JsonMapper.ToObject("{\"characterId\": 999, \"characterFirstMp\": 10, \"cupPosition\": 2, \"windDirection\": 90.0, \"windForce\": 1.0, \"shotRecords\": []}");
			for (int shot = 0; shot < strokes[i]; shot++) record["shotRecords"].Add(StandInServer.Obj());
			battle["records"][holes[i].ToString()] = record;
		}
		server.State.ReplayBattles.Add(battle);
	}

	[Fact]
	public void HoleSetWithoutOpponentIsPlayedAloneAfterTheConfirm()
	{
		OpenHoleSetSelect();
		Assert.Equal("はじまりの丘 1H\nはじまりの丘 2H", GameObject.Find(Hud + "holeSetButtonTable/Hole Set Button(Clone)/holeSetLabel").GetComponent<UILabel>().text);
		Tap(Hud + "holeSetButtonTable/Hole Set Button(Clone)");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Dialog + "Oneself Button") != null, 100));
		Tap(Dialog + "Oneself Button");

		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GolfCourse", 100));
		Assert.True(GameMode.IsReplayBattle);
		var hole = SharedObjectManager.Get<CharacterHoleInfo>();
		Assert.Equal(1, hole.MasterHoleCode);
		Assert.Equal(0, hole.ParentBattleId);
		Assert.Equal((int)Character["id"], hole.PlayRecordInfo.CharacterId);
		Assert.Equal(12, (int)Character["stamina"]);
	}

	[Fact]
	public void HoleSetWithOpponentGoesToTheMatching()
	{
		AddOpponentBattle(1, 3, 4);
		OpenHoleSetSelect();
		Tap(Hud + "holeSetButtonTable/Hole Set Button(Clone)");

		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "ReplayBattleMatching", 100));
		var hole = SharedObjectManager.Get<CharacterHoleInfo>();
		Assert.Equal((int)server.State.ReplayBattles[0]["id"], hole.ParentBattleId);
		Assert.Equal((int)server.State.ReplayBattles[1]["id"], hole.ReplayBattleId);
		Assert.Equal(1, hole.HoleSetCode);
	}

	[Fact]
	public void HoleSetWithShortStaminaCreatesNoBattle()
	{
		OpenHoleSetSelect();
		WebAPIManager.GetInstance().CharacterInfo.Stamina = 3;
		Tap(Hud + "holeSetButtonTable/Hole Set Button(Clone)");
		EngineHost.Step();

		Assert.Empty(server.State.ReplayBattles);
		Assert.Null(GameObject.Find(Dialog));
	}

	[Fact]
	public void ClassRewardWindowOpensOnceAndShowsAClassRewards()
	{
		OpenHoleSetSelect();
		const string Window = Hud + "classRewardWindow/";
		EngineHost.Step();
		EngineHost.Step();
		EngineHost.Step();
		// The player's class D is marked: the marker stands on the first card.
		Assert.Equal(GameObject.Find(Window + "Class Set Root/classCardTable/Class Reward Card(Clone)").transform.position, GameObject.Find(Window + "Class Set Root/Class Marker(Clone)").transform.position);
		GameObject.Find(Window + "Class Set Root/classCardTable").GetComponentsInChildren<ClassRewardCard>()[2].SendMessage("OnClick");
		EngineHost.Step();

		Assert.Equal("Class Bの報酬", GameObject.Find(Window + "rewardDetailRoot/title").GetComponent<UILabel>().text);
		Assert.Equal("1000", GameObject.Find(Window + "rewardDetailRoot/rewardTable/Reward Item Card(Clone)/amountLabel").GetComponent<UILabel>().text);
		Assert.NotNull(GameObject.Find(Window + "rewardDetailRoot/rewardTable/Reward Equipment Card(Clone)"));
		// The return key closes the window; the next visit does not open it again.
		Tap("ReplayHoleSetSelectHUD(Clone)", "OnPressReturnButton");
		Assert.Null(GameObject.Find(Window));
		SceneSelector.LoadReplayHoleSetSelect();
		Assert.True(EngineHost.RunUntil(() => GameObject.Find(Hud + "holeSetButtonTable/Hole Set Button(Clone)") != null, 100));
		Assert.Null(GameObject.Find(Window));
	}
}
