/// <summary>
/// A row of the login bonus master: the reward of one day (code is the day, 1 to 14).
/// </summary>
[System.Serializable]
public class LOGIN_BONUS_DATA
{
	public int code;
	public int master_item_code;
	public int amount;

	public ITEM_DATA GetItemData()
	{
		return MasterDataManager.Instance.GetItemData(master_item_code);
	}
}
