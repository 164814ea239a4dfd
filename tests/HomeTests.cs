using System;
using Eagle;
using Example;
using Server;
using UnityEngine;
using Xunit;

public class HomeTests : IDisposable
{
	readonly StandInServer server = new StandInServer();

	public HomeTests()
	{
		EngineHost.Reset();
		foreach (string key in new[] { "LOGIN_NOTICE", LoginBonus.SharedKeylastLoginDate })
		{
			SharedObjectManager.Unregister(key);
		}
		LoginMessage.Done = false;
		server.Start();
		Environment.SetEnvironmentVariable("EAGLE_API_URL", server.BaseUrl);
		EngineHost.SceneLoaded = SceneMap.Load;
	}

	public void Dispose()
	{
		server.Stop();
	}

	static GameObject Find(string path)
	{
		return GameObject.Find(path);
	}

	static string Text(string path)
	{
		return Find(path).GetComponent<UILabel>().text;
	}

	// A player past the tutorial logs in from the title and reaches home.
	void GoHome()
	{
		Players.Add(server.State, "device/player", (int)TutorialStepID.GolfPlayTips);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => Find("Controller/StartOKSprite") != null, 300));
		Find("GameStart Panel").SendMessage("OnClick");
		Find("Controller/uiCamera/noticeWebPanelPrefab(Clone)/approveButton").SendMessage("OnClick");
		Assert.True(EngineHost.RunUntil(() => Find(Hud + "ui2dCamera/noticeWebPanelPrefab(Clone)") != null, 300));
	}

	const string Hud = "Main Menu HUD(Clone)/";
	const string Header = Hud + "ui2dCamera/Header UI(Clone)/";

	[Fact]
	public void HomeShowsTheHeaderThePlayersAvatarAndItsMiniProfile()
	{
		GoHome();

		Assert.Equal("20/30", Text(Header + "staminaLabel"));
		Assert.Equal("1", Text(Header + "levelLabel"));
		Assert.Equal("0", Text(Hud + "presentItemCountLabel"));
		Assert.Equal("Player", Text(Hud + "Balloons/mainMenuBalloonPrefab(Clone)/nameLabel"));

		Find("Main Menu Avatar List(Clone)/avatarLocatorRoot/avatarPrefab(Clone)").SendMessage("OnClick");
		Assert.Equal("Player", Text(Hud + "miniProfileWindow/profileButtonNameLabel"));
	}
}
