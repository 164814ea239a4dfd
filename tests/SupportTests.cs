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
}
