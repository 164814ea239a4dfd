using System;
using System.Collections.Generic;

/// <summary>
/// A row of the team event master: held from its start to its end.
/// </summary>
[Serializable]
public class TEAM_EVENT_DATA
{
	public int code;
	public string start_at;
	public string end_at;
	public string banner_image;

	public DateTime StartAt { get { return DateTime.Parse(start_at); } }
	public DateTime EndAt { get { return DateTime.Parse(end_at); } }
	public string EventBanner { get { return banner_image; } }

	/// <summary>The course whose holes count for the event now.</summary>
	public int target_course_code;

	public int CurrentTargetCourseCode { get { return target_course_code; } }

	/// <summary>
	/// The event's rewards, rows of their own table that name the event's code.
	/// </summary>
	public List<TEAM_EVENT_REWARD_DATA> Rewards
	{
		get { return MasterDataManager.Instance.Get<TeamEventRewardTable>().All().FindAll(r => r.master_team_event_code == code); }
	}

	/// <summary>
	/// The event's bonus time going on now, or null.
	/// </summary>
	public TEAM_EVENT_BONUS_TIME_DATA CurrentBonusTime
	{
		get
		{
			var now = DateTime.Now;
			return MasterDataManager.Instance.Get<TeamEventBonusTimeTable>().All().Find(b => b.master_team_event_code == code && b.StartAt <= now && now < b.EndAt);
		}
	}
}
