/// <summary>
/// A row of the item master.
/// </summary>
[System.Serializable]
public class ITEM_DATA
{
	public int code;
	public string name;
	public string iconPath;
	public int rarity;
	public int powerBase;
}
