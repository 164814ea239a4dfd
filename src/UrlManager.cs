using UnityEngine;

/// <summary>
/// The URLs the game opens, read from Resources/Urls; the version check replaces the asset base.
/// A web view page is named by its key under WEB_VIEW_BASE.
/// </summary>
public class UrlManager : KeyValueManager
{
	static UrlManager instance;

	static UrlManager Instance
	{
		get
		{
			if (instance == null)
			{
				var obj = new GameObject("UrlManager");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<UrlManager>();
				instance.LoadTextFile("Urls");
			}
			return instance;
		}
	}

	public static string GetUrl(string key)
	{
		return Instance.textDictionary[key];
	}

	public static string GetWebViewUrl(string key)
	{
		return GetUrl("WEB_VIEW_BASE") + key;
	}

	public static void UpdateUrl(string key, string url)
	{
		Instance.textDictionary[key] = url;
	}
}
