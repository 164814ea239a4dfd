using Eagle;
using UnityEngine;

/// <summary>
/// Watches the app being suspended: a resumed app logs in again from the title.
/// </summary>
public class SuspendObserver : MonoBehaviour
{
	static SuspendObserver instance;

	public static void Initialize()
	{
		if (instance != null)
		{
			return;
		}
		var go = new GameObject("SuspendObserver");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<SuspendObserver>();
	}

	void OnApplicationPause(bool paused)
	{
		if (!paused)
		{
			SceneSelector.LoadTitle();
		}
	}
}
