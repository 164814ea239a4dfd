using System.Collections.Generic;

/// <summary>
/// A row of the player rank (class) master; code is the rank, from 0.
/// </summary>
[System.Serializable]
public class PLAYER_RANK_DATA
{
	public int code;
	public string name;
	public string icon_name;

	public string GetIconName()
	{
		return icon_name;
	}

	/// <summary>The rank points a battle wins or loses in this class.</summary>
	public int battle_points;
	public string master_reward_name;

	/// <summary>The rewards of the class: the reward rows under its reward name.</summary>
	public List<REWARD_DATA> GetRewardData()
	{
		return MasterDataManager.Instance.Get<RewardTable>().rows.FindAll(row => row.name == master_reward_name);
	}
}
