using System;

/// <summary>
/// A reward of a team event, given when a total reaches targetValue: the player's PP (targetType 1)
/// or the team's TEP (targetType 2).
/// </summary>
[Serializable]
public class TEAM_EVENT_REWARD_DATA
{
	public int master_team_event_code;
	public int targetType;
	public int targetValue;
	public string masterRewardName;

	/// <summary>
	/// The PP that a personal reward needs; a team reward needs none.
	/// </summary>
	public int targetPp { get { return targetType == 1 ? targetValue : 0; } }

	public REWARD_DATA GetRewardData()
	{
		return MasterDataManager.Instance.Get<RewardTable>().Get(masterRewardName);
	}
}
