/// <summary>
/// A row of the trade shop's lineups: what an EP (and rare EP) trade gives. lineup_type 1 to 4 is
/// the tab (equipment, composition, avatar customize, consumable); item_type is a PRESENT_TYPE.
/// </summary>
[System.Serializable]
public class TRADE_SHOP_LINEUP_DATA
{
	public int code;
	public string name;
	public int lineup_type;
	public int lineup_order;
	public int item_type;
	public int master_item_code;
	public int ep;
	public int rare_ep;

	public ITEM_DATA ItemData
	{
		get { return MasterDataManager.Instance.GetItemData(master_item_code); }
	}
}
