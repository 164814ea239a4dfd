/// <summary>
/// A row of the reward master: an amount of an item, found by the reward's name.
/// </summary>
[System.Serializable]
public class REWARD_DATA
{
	public string name;
	public int master_item_code;
	public int amount;
	public int initial_skill_level;

	public ITEM_DATA GetItemData()
	{
		return MasterDataManager.Instance.GetItemData(master_item_code);
	}

	/// <summary>What kind of present the reward is given as.</summary>
	public Solleren.Eagle.Network.PRESENT_TYPE reward_type;
}
