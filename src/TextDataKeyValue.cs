/// <summary>
/// One row of a TextDataAsset.
/// </summary>
[System.Serializable]
public class TextDataKeyValue
{
	public string key;
	public string value;
}
