using UnityEngine;

/// <summary>
/// A version file's main asset: the CRC of each asset bundle by its path.
/// </summary>
public class AssetVersions : ScriptableObject
{
	[System.Serializable]
	public class Version
	{
		public string name;
		public int crc;
	}

	public Version[] versions;
}
