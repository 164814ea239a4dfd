// Stand-in for the Growth Push notification plugin: only logs.
using UnityEngine;

public static class GrowthPushManager
{
	public static void Initialize() { Debug.Log("GrowthPush: initialize"); }
}
