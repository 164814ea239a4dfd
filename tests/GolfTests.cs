using System;
using System.Collections.Generic;
using Eagle;
using Example;
using Server;
using Solleren.Eagle.Network;
using UnityEngine;
using Xunit;

public class GolfTests : IDisposable
{
	readonly StandInServer server = new StandInServer();

	public GolfTests()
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

	// A player logs in and gets to the main menu with the unlocked holes that it registers.
	void LogIn()
	{
		Players.Add(server.State, "device/golfer", 700);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/golfer");
		TitleTests.StartAndApprove();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
		var manager = WebAPIManager.GetInstance();
		var task = manager.WebAPI.Interface.UnlockedHoleListAsync(manager.UserInfo.SelectedCharacterId)
			.OnComplete(t => SharedObjectManager.Register(Hole.sharedKeyUnlockHoleList, t.Result.UnlockedHoles));
		manager.WebAPI.StartTask(task, null);
		Assert.True(EngineHost.RunUntil(() => task.IsDone, 100));
	}

	static void Tap(string path, string message = "OnClick")
	{
		GameObject.Find(path).SendMessage(message);
	}

	// From the course select to the golf course: the area's holes, the hole's detail, its confirm.
	void ChooseHole(string hole)
	{
		SceneSelector.LoadCourseSelect();
		Tap("Controller/Course1");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "HoleSelect", 10));
		EngineHost.Step();
		Tap("Controller/normalHoleRoot/" + hole);
		Tap("Controller/holeDetailDialog/PlayButton");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "GolfCourse", 100));
	}

	[Fact]
	public void ChoosingAndConfirmingAHoleOpensTheGolfCourse()
	{
		LogIn();
		SceneSelector.LoadCourseSelect();
		Tap("Controller/Course1");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "HoleSelect", 10));
		EngineHost.Step();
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
}
