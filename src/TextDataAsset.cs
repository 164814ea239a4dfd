using UnityEngine;

/// <summary>
/// A text table shipped as an asset bundle's main asset.
/// </summary>
public class TextDataAsset : ScriptableObject
{
	public TextDataKeyValue[] data;

	public TextDataKeyValue[] GetData()
	{
		return data;
	}
}
