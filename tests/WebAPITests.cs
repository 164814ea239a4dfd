using System.Collections.Generic;
using Server;
using UnityEngine;
using Xunit;

public class WebAPITests
{
	[Fact]
	public void FailedCallIsLoggedAndRetried()
	{
		EngineHost.Reset();
		var server = new StandInServer();
		server.Start();
		var log = new List<string>();
		Application.RegisterLogCallback((text, trace, type) => log.Add(text));
		try
		{
			var manager = WebAPIManager.GetInstance();
			manager.OnAPIEndpointChanged(server.BaseUrl);
			server.State.Maintenance = true;
			var camera = new GameObject("uiCamera", typeof(Camera), typeof(UICamera));
			camera.layer = LayerMask.NameToLayer("2D UI");
			var task = manager.WebAPI.Interface.CheckVersionAsync(1, 141);
			bool retried = false;
			manager.WebAPI.StartTask(task, () => retried = true);

			// The error is shown, and the retry waits until the player closes it.
			Assert.True(EngineHost.RunUntil(() => GameObject.Find("uiCamera/Close Dialog UI(Clone)") != null, 100));
			Assert.False(task.IsCompleted);
			Assert.Contains("RpcException 1 - メンテナンス中です", log);
			Assert.Equal("メンテナンス中です", GameObject.Find("uiCamera/Close Dialog UI(Clone)/messageLabel").GetComponent<UILabel>().text);
			Assert.False(retried);
			GameObject.Find("uiCamera/Close Dialog UI(Clone)/closeButton").SendMessage("OnClick");
			Assert.True(EngineHost.RunUntil(() => retried, 100));
		}
		finally
		{
			Application.RegisterLogCallback(null);
			server.Stop();
		}
	}
}
