/// <summary>
/// A row of the distance challenge's reward master: the reward of a drive of the distance.
/// </summary>
[System.Serializable]
public class DRICON_EVENT_DISTANCE_REWARD_DATA
{
	public int dricon_event_code;
	public int distance_yards;
	public string master_reward_name;

	public REWARD_DATA GetRewardData()
	{
		return MasterDataManager.Instance.Get<RewardTable>().Get(master_reward_name);
	}
}
