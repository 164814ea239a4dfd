using System;
using System.Collections.Generic;

/// <summary>
/// A row of the event master: announced, held from start to end, then shown until it expires.
/// </summary>
[Serializable]
public class EVENT_DATA
{
	public int code;
	public string announce_at;
	public string start_at;
	public string end_at;
	public string expire_at;

	public DateTime EventAnnounceAt { get { return DateTime.Parse(announce_at); } }
	public DateTime EventStartAt { get { return DateTime.Parse(start_at); } }
	public DateTime EventEndAt { get { return DateTime.Parse(end_at); } }
	public DateTime EventExpireAt { get { return DateTime.Parse(expire_at); } }

	public string banner_image;

	public string EventBanner { get { return banner_image; } }

	public string event_image;

	public string EventImage { get { return event_image; } }

	public bool IsStarted { get { return EventStartAt <= DateTime.Now; } }

	/// <summary>Between the start and the end: the event's battles can be played.</summary>
	public bool IsInSession
	{
		get
		{
			var now = DateTime.Now;
			return EventStartAt <= now && now < EventEndAt;
		}
	}

	/// <summary>Scores exist from the start on.</summary>
	public bool IsShowScore { get { return IsStarted; } }

	/// <summary>The seconds until the next of the start, the end and the expiry; 0 after the expiry.</summary>
	public float GetNextPeriodSeconds()
	{
		var now = DateTime.Now;
		foreach (var at in new[] { EventStartAt, EventEndAt, EventExpireAt })
		{
			if (now < at) return (float)(at - now).TotalSeconds;
		}
		return 0f;
	}

	public List<RankingReward> ranking_rewards = new List<RankingReward>();

	public List<RankingReward> RankingRewards { get { return ranking_rewards; } }

	/// <summary>The reward of the final ranks from upperRank to lowerRank.</summary>
	[Serializable]
	public class RankingReward
	{
		public int upperRank;
		public int lowerRank;
		public string masterRewardName;
	}
}
