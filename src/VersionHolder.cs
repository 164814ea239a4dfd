/*
 * Loads the version files listed in `versionPaths` and keeps a table from asset name to CRC, which
 * `AssetLoader` reads to choose cached downloads. `LoadVersions` must finish before `Get` is
 * relied on, since earlier lookups can miss and return 0.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VersionHolder 
{
	int loadCompletedAssets;
	Dictionary<AssetKind, string> versionPaths = 
		new Dictionary<AssetKind, string>()
	{
		{ AssetKind.AvatarParts,	 "AvatarParts/Versions" },
		{ AssetKind.GolfCourses,	 "GolfCourses/Versions" },
		{ AssetKind.UIs,			 "UIs/Versions"},
		{ AssetKind.Images,			 "Images/Versions" },
		{ AssetKind.Sounds,			 "Sounds/Versions" },
		{ AssetKind.MasterData,		 "Versions" },
		{ AssetKind.ReplayData,		 "ReplayData/Versions" },
	};

	Dictionary<string, int> crcTable = new Dictionary<string, int>();

	public VersionHolder() { }

	static VersionHolder instance = new VersionHolder();
	
	public static VersionHolder Instance {
		get { return instance; }
	}

	public IEnumerator LoadVersions()
	{
		loadCompletedAssets = 0;
		foreach (var pair in versionPaths)
		{
			// These loads use `AssetKind.None`, so the version files themselves are fetched
			// uncached, and the shared loader flag makes them run one after another.
			AssetLoader.LoadAsync(pair.Value, (load) => {
				loadCompletedAssets++;
				InsertValues(load);
			});
		}
		// Every version file must report back before this coroutine ends; a failed load counts
		// before its callback throws.
		while (IsLoaded()==false) {
			yield return null;
		}
	}

	void InsertValues(LoadObject load)
	{
		if (string.IsNullOrEmpty(load.ErrorMsg))
		{
			var versions = load.GetMainAsset() as AssetVersions;
			foreach (var version in versions.versions)
			{
				// A name listed in more than one version file keeps the CRC from the file loaded
				// last.
				crcTable[version.name] = version.crc;
			}
		}
		else
		{
			throw new System.Exception("[ASSETS] Load VersionsFile failed. " + load.AssetPath + "\n" + load.ErrorMsg);
		}
	}

	bool IsLoaded()
	{
		if (loadCompletedAssets < versionPaths.Count()) {
			return false;
		}
		return true;
	}
	
	public uint Get(AssetKind kind, string name)
	{
		if (kind == AssetKind.None)
		{
			return 0;
		}
	
		int version;
		if (crcTable.TryGetValue(name, out version))
		{
			// The stored `int` is reinterpreted as `uint`, so a CRC held as a negative value keeps
			// its bits.
			return (uint)version;
		}
	
		Debug.LogError(string.Format("Unknown asset :{0}", name));
		return 0;
	}
}
