using System;
using LitJson;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The kept object that owns the web API and the logged-in player's user, character and equipment.
/// </summary>
public class WebAPIManager : MonoBehaviour
{
	static WebAPIManager instance;

	public WebAPI WebAPI { get; private set; }
	public UserInfo UserInfo { get; set; }
	public CharacterInfo CharacterInfo { get; set; }
	public CharacterEquipmentInfo CharacterEquipmentInfo { get; set; }
	public int replayBattleDataCount;

	public static WebAPIManager GetInstance()
	{
		if (instance == null)
		{
			// The debug menu finds the object under the name it has as a prefab's clone.
			var obj = new GameObject("WebAPIManager(Clone)");
			DontDestroyOnLoad(obj);
			instance = obj.AddComponent<WebAPIManager>();
		}
		return instance;
	}

	void Awake()
	{
		var api = new API(DefaultApiUrl());
		api.Responded += OpenUpdateDialogIfNeeded;
		WebAPI = new WebAPI(this, api);
	}

	/// <summary>
	/// A reply that tells an older client to update opens the update dialog; Responded comes before the
	/// caller's OnComplete, which asks UpdateDialog.IsOpened().
	/// </summary>
	static void OpenUpdateDialogIfNeeded(JsonData reply)
	{
		JsonData needUpdate;
		if (reply.TryGetValue("needUpdate", out needUpdate) && (bool)needUpdate)
		{
			UpdateDialog.Open();
		}
	}

	/// <summary>The API's first base URL: EAGLE_API_URL, else apiUrl from the settings file.</summary>
	static string DefaultApiUrl()
	{
		string url = Environment.GetEnvironmentVariable("EAGLE_API_URL");
		if (!string.IsNullOrEmpty(url))
		{
			return url;
		}
		var settings = (TextAsset)Resources.Load("WebAPISettings", typeof(TextAsset));
		return (string)JsonMapper.ToObject(settings.text)["apiUrl"];
	}

	public bool IsLoggedIn()
	{
		return UserInfo != null && CharacterInfo != null;
	}

	public void OnAPIEndpointChanged(string url)
	{
		((API)WebAPI.Interface).BaseUrl = url;
	}
}
