/// <summary>
/// A row of the shop lineup master: an item sold for CP. A lineup stays locked below its
/// unlock_level and shows its unlocking_description.
/// </summary>
[System.Serializable]
public class ITEM_LINEUP_DATA
{
	public int code;
	public string name;
	public string description;
	public string unlocking_description;
	public int unlock_level;
	public int master_item_code;
	public int cp;
	public int base_cp;
	public int amount;

	public ITEM_DATA ItemData
	{
		get { return MasterDataManager.Instance.GetItemData(master_item_code); }
	}
}
