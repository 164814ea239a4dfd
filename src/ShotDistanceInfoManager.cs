/*
 * Holds shot distances per club as a singleton asset. Instance returns an empty object until
 * UpdateShotDistanceInfo replaces it with the bundle's main asset, so lookups made before that
 * load find no clubs. A failed load throws inside the loader's callback, and onComplete is then
 * never called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shot distances of each club, loaded as the main asset of the "MasterData/ShotDistanceInfoManager"
/// bundle.
/// </summary>
public class ShotDistanceInfoManager : ScriptableObject
{
	static ShotDistanceInfoManager instance;

	public static ShotDistanceInfoManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = CreateInstance<ShotDistanceInfoManager>();
			}
			return instance;
		}
	}

	public void UpdateShotDistanceInfo(Action onComplete)
	{
		AssetLoader.LoadAsync("MasterData/ShotDistanceInfoManager", AssetKind.MasterData, load =>
		{
			if (!string.IsNullOrEmpty(load.ErrorMsg))
			{
				throw new Exception("[SHOT DISTANCE] " + load.ErrorMsg);
			}
			instance = (ShotDistanceInfoManager)load.GetMainAsset();
			if (onComplete != null)
			{
				onComplete();
			}
		});
	}

	public List<ShotDistanceClubInfo> clubs = new List<ShotDistanceClubInfo>();

	public ShotDistanceClubInfo GetInfoByClub(GolfClubEnum club)
	{
		// Returns the first entry for the club in list order.
		return clubs.Find(info => info.club == club);
	}
}
