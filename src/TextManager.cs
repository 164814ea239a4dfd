using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, loaded from the TextData master bundle. A key with no text reads as
/// itself.
/// </summary>
public class TextManager : KeyValueManager
{
	static TextManager instance;

	public static TextManager Instance
	{
		get
		{
			if (instance == null)
			{
				var obj = new GameObject("TextManager");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<TextManager>();
			}
			return instance;
		}
	}

	public static string GetString(string key)
	{
		string text;
		if (Instance.textDictionary != null && Instance.textDictionary.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}

	public static string Format(string key, params object[] args)
	{
		return string.Format(GetString(key), args);
	}

	public void UpdateTextData(Action onComplete)
	{
		LoadTextDataAssetFile("MasterData/TextData", onComplete);
	}
}
