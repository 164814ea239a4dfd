/// <summary>
/// The reward master.
/// </summary>
public class RewardTable : MasterTable<REWARD_DATA>
{
	public REWARD_DATA Get(string name)
	{
		return rows.Find(row => row.name == name);
	}
}
