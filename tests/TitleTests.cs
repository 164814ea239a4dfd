using System;
using Example;
using Server;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	// Loads the title, waits for the login, taps to start and approves the terms.
	internal static void StartAndApprove()
	{
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/StartOKSprite") != null, 300));
		GameObject.Find("GameStart Panel").SendMessage("OnClick");
		GameObject.Find("Controller/uiCamera/noticeWebPanelPrefab(Clone)/approveButton").SendMessage("OnClick");
	}

	[Fact]
	public void NewInstallLogsInAndStartsCharacterCreation()
	{
		StartAndApprove();
		// A new install is shown the transfer guide first; new data goes on to character creation.
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/uiCamera/Smartict Manual(Clone)") != null, 100));
		GameObject.Find("Controller/uiCamera/Smartict Manual(Clone)").SendMessage("OnCreateNewDataButton");

		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "CharacterSelect", 100));
	}

	[Fact]
	public void AnOlderClientIsToldToUpdateAndGoesNoFurther()
	{
		Players.Add(server.State, "device/player", 700);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		server.State.Seed["requiredClientVersions"]["1"] = VersionLabel.clientVersion + 1;

		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(UpdateDialog.IsOpened, 100));
		GameObject.Find("GameStart Panel").SendMessage("OnClick");
		EngineHost.RunUntil(() => false, 100);

		// The version check skipped the login; the tap only opens the dialog again.
		Assert.Null(WebAPIManager.GetInstance().UserInfo);
		Assert.Null(GameObject.Find("Controller/StartOKSprite"));
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void PlayerPastTheTutorialGoesToMainMenu()
	{
		Players.Add(server.State, "device/player", 700);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");

		StartAndApprove();

		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
	}
}
