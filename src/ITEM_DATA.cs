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
	public string description;
	public int gold;
	public int gender;		// 0 = both, 1 = male, 2 = female
	public int attachPoint;	// ATTACH_POINT; 0 = not worn (consumables)
	public int resultType;	// RESULT_TYPE
	public int resultValue;
}
