using System;
using System.Collections.Generic;
using Eagle;
using Example;
using Server;
using UnityEngine;
using Xunit;

public class SupportTests : IDisposable
{
	readonly StandInServer server = new StandInServer();
	readonly List<string> log = new List<string>();

	public SupportTests()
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

	[Fact]
	public void TransferIdLogsInAndTitleShowsSuccess()
	{
		Players.Add(server.State, "smartict/T123", 700);
		Application.LoadLevel("Title");
		GameObject.Find("Controller").SendMessage("OnShowSmartictWeb");
		var menu = GameObject.Find("Controller/uiCamera/Smartict Menu(Clone)");
		Assert.True(menu.transform.Find("loginPanel").gameObject.activeSelf);

		menu.transform.Find("transferIdInput").GetComponent<UIInput>().text = "T123";
		menu.SendMessage("OnLoginButton");

		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/uiCamera/Close Dialog UI(Clone)") != null, 300));
		Assert.Equal("smartict/T123", PlayerPrefsManager.GetString(PlayerPrefsManager.AppKey.LoginId));
		Assert.Null(SharedObjectManager.Get("SMARTICTLOGIN"));
	}

	// A player past the tutorial, logged in and at the main menu.
	void LogInPlayer()
	{
		Players.Add(server.State, "device/player", 700);
		PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, "device/player");
		TitleTests.StartAndApprove();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu", 100));
		Application.RegisterLogCallback((text, trace, type) => log.Add(text));
	}

	[Fact]
	public void ContactFormChecksFieldsThenOpensMail()
	{
		LogInPlayer();
		ContactHUDManager.ShowPanel();
		var hud = GameObject.Find("Contact HUD(Clone)");
		const string contents = "contactPanel/Contact Draggable Panel/Contact Draggable Panel Contents/";
		var textBg = GameObject.Find("Contact HUD(Clone)/" + contents + "Contact Contents Root/Contact Contents Input/Text Background").GetComponent<UISprite>();

		// Nothing chosen or typed: both fields turn pink and the dialog says so.
		hud.SendMessage("OnClickSendContact");
		Assert.NotEqual(Color.white, textBg.color);
		Assert.NotNull(GameObject.Find("YesNo Dialog UI(Clone)"));

		hud.SendMessage("OnClickButtonPullDown");
		var entry = new GameObject("Bug");
		entry.transform.parent = GameObject.Find("Contact HUD(Clone)/popupRootObj").transform;
		entry.AddComponent<UILabel>().text = "不具合";
		hud.SendMessage("OnClickContentTypeL", entry);
		GameObject.Find("Contact HUD(Clone)/" + contents + "Contact Contents Root/Contact Contents Input").GetComponent<UIInput>().text = "ボールが消えました";
		hud.SendMessage("OnSubmitContentText");
		hud.SendMessage("OnClickSendContact");

		Assert.Equal(Color.white, textBg.color);
		Assert.Contains(log, line => line.StartsWith("OpenURL mailto:") && line.Contains(Uri.EscapeDataString("不具合")));
	}

	[Fact]
	public void AndroidBackClosesPullDownAndFormScrollsAgain()
	{
		LogInPlayer();
		ContactHUDManager.ShowPanel();
		var hud = GameObject.Find("Contact HUD(Clone)");
		var form = GameObject.Find("Contact HUD(Clone)/contactPanel/Contact Draggable Panel").GetComponent<UIDraggablePanel>();
		hud.SendMessage("OnClickTextPullDown");
		Assert.False(form.enabled);

		hud.SendMessage("OnAndroidBackButton", GameObject.Find("AndroidBackListener").GetComponent<AndroidBackListener>());

		Assert.Null(GameObject.Find("Contact HUD(Clone)/popupRootObj"));
		Assert.True(form.enabled);
	}

	[Fact]
	public void VolumeSliderAndMuteAreStoredAndApplied()
	{
		Application.LoadLevel("Config");
		var row = GameObject.Find("Controller/BGM Volume");
		var slider = GameObject.Find("Controller/BGM Volume/slider").GetComponent<UISlider>();

		slider.sliderValue = 0.4f;
		Assert.Equal(0.4f, VolumeManager.BGM);
		Assert.Equal(0.4f, GameObject.Find("SoundManager").GetComponent<AudioSource>().volume);
		Assert.Null(GameObject.Find("Controller/BGM Volume/bar2"));

		row.SendMessage("OnClickMuteButton");
		Assert.Equal(0f, VolumeManager.BGM);
		row.SendMessage("OnClickMuteButton");
		Assert.Equal(0.4f, VolumeManager.BGM);
		Assert.Equal(1f, VolumeManager.SE);
	}

	[Fact]
	public void PlayGamesSignsInShowsButtonAndLeaderboard()
	{
		var flag = new LitJson.JsonData();
		flag["key"] = "GooglePlayGameServices";
		server.State.Features.Add(flag);
		Application.LoadLevel("Title");
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("Controller/googlePlayGameServiceAchievementsButton") != null, 300));
		Application.RegisterLogCallback((text, trace, type) => log.Add(text));

		GameObject.Find("Controller/googlePlayGameServiceAchievementsButton").SendMessage("OnClick");

		Assert.Contains("PlayGames: leaderboard", log);
	}

	// The texts of the error reports that the server got, in order.
	List<string> Reports()
	{
		lock (server.State)
		{
			return server.State.ErrorReports.ConvertAll(report => (string)report["text"]);
		}
	}

	static void Wait(float seconds)
	{
		float end = Time.time + seconds;
		EngineHost.RunUntil(() => Time.time >= end, 1000);
	}

	[Fact]
	public void ExceptionIsReportedAndLoadsErrorScene()
	{
		Application.LoadLevel("Title");
		Wait(6);

		Debug.LogException(new InvalidOperationException("boom"));

		Assert.True(EngineHost.RunUntil(() => Reports().Exists(text => text.StartsWith("InvalidOperationException: boom")), 100));
		Assert.Equal("Error", Application.loadedLevelName);
	}

	[Fact]
	public void ReportsAreThrottledAndFiltered()
	{
		Application.LoadLevel("Title");
		Wait(6);

		Debug.LogError("first");
		Debug.LogError("second");
		Wait(6);
		Debug.LogWarning("RpcException 1 - メンテナンス中です");
		Debug.LogWarning("third");
		Wait(1);

		Assert.Equal(new[] { "first", "third" }, Reports().ConvertAll(text => text.Trim()));
	}
}
