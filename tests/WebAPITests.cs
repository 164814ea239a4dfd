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
			var task = manager.WebAPI.Interface.CheckVersionAsync(1, 141);
			bool retried = false;
			manager.WebAPI.StartTask(task, () => retried = true);

			Assert.True(EngineHost.RunUntil(() => retried, 100));
			Assert.False(task.IsCompleted);
			Assert.Contains("RpcException 1 - メンテナンス中です", log);
		}
		finally
		{
			Application.RegisterLogCallback(null);
			server.Stop();
		}
	}
}
