using System;
using UnityEngine;

/// <summary>
/// The player's parameter tables, loaded as the main asset of the "MasterData/PlayerParamMaster"
/// bundle.
/// </summary>
public class PlayerParamMaster : ScriptableObject
{
	static PlayerParamMaster instance;

	public static PlayerParamMaster Instance
	{
		get
		{
			if (instance == null)
			{
				instance = CreateInstance<PlayerParamMaster>();
			}
			return instance;
		}
	}

	public void UpdatePlayerParamMaster(Action onComplete)
	{
		AssetLoader.LoadAsync("MasterData/PlayerParamMaster", AssetKind.MasterData, load =>
		{
			if (!string.IsNullOrEmpty(load.ErrorMsg))
			{
				throw new Exception("[PLAYER PARAM] " + load.ErrorMsg);
			}
			instance = (PlayerParamMaster)load.GetMainAsset();
			if (onComplete != null)
			{
				onComplete();
			}
		});
	}
}
