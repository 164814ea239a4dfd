using System;
using Example;
using Server;
using UnityEngine;
using Xunit;

// The engine stand-in is one per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine and a server stand-in that the game's API points at; scenes are built as the example
/// builds them.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StandInServer server = new StandInServer();

	protected GameTest()
	{
		EngineHost.Reset();
		// A login of an earlier test leaves its unlocked holes, which a hole select would take for this one's.
		Eagle.SharedObjectManager.Unregister("UnlockHoleList");
		server.Start();
		Environment.SetEnvironmentVariable("EAGLE_API_URL", server.BaseUrl);
		EngineHost.SceneLoaded = SceneMap.Load;
	}

	public virtual void Dispose()
	{
		server.Stop();
	}
}
