using System.Collections.Generic;

/// <summary>
/// The distance challenge's rewards by distance.
/// </summary>
public class DriconEventDistanceRewardTable : MasterTable<DRICON_EVENT_DISTANCE_REWARD_DATA>
{
	/// <summary>The event's rewards past the distance and up to the next, nearest first.</summary>
	public static List<DRICON_EVENT_DISTANCE_REWARD_DATA> GetRewards(int driconEventCode, float fromYards, float toYards)
	{
		var rewards = MasterDataManager.Instance.Get<DriconEventDistanceRewardTable>().rows.FindAll(
			row => row.dricon_event_code == driconEventCode && fromYards < row.distance_yards && row.distance_yards <= toYards);
		rewards.Sort((x, y) => x.distance_yards.CompareTo(y.distance_yards));
		return rewards;
	}

	/// <summary>The nearest reward past the distance, or null when all are reached.</summary>
	public static DRICON_EVENT_DISTANCE_REWARD_DATA GetNextReward(int driconEventCode, int yards)
	{
		var rewards = GetRewards(driconEventCode, yards, float.MaxValue);
		return rewards.Count > 0 ? rewards[0] : null;
	}
}
