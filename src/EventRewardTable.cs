using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The rewards of the events by points.
/// </summary>
public class EventRewardTable : MasterTable<EVENT_REWARD_DATA>
{
	static List<EVENT_REWARD_DATA> GetEventRewards(int eventCode)
	{
		return MasterDataManager.Instance.Get<EventRewardTable>().rows.FindAll(row => row.event_code == eventCode);
	}

	/// <summary>The event's point types, in the order of the table.</summary>
	public static List<TOURNAMENT_POINT_TYPE> GetPointTypeList(int eventCode)
	{
		return GetEventRewards(eventCode).Select(row => row.point_type).Distinct().ToList();
	}

	public static bool HasTeamCompetitionType(int eventCode)
	{
		return GetEventRewards(eventCode).Exists(row => row.competition_type == COMPETITION_TYPE.TEAM);
	}

	public static List<EVENT_REWARD_DATA> GetEventRewards(int eventCode, TOURNAMENT_POINT_TYPE pointType)
	{
		return GetEventRewards(eventCode).FindAll(row => row.point_type == pointType);
	}

	/// <summary>The reward of the highest points, or null when the point type has none.</summary>
	public static EVENT_REWARD_DATA GetLastReward(int eventCode, TOURNAMENT_POINT_TYPE pointType)
	{
		return GetEventRewards(eventCode, pointType).OrderBy(row => row.point_value).LastOrDefault();
	}
}
