/*
 * Condition predicates for login messages. Each takes one integer argument from master data and
 * checks player stats, hole counts, days since a stored event, or the current event's phase.
 */
using System;
using System.Linq;
using Solleren.Eagle.Network;
using UnityEngine;

public class LoginMessageFuncs
{
	public static bool AlwaysTrue(int a)
	{
		return true;
	}

	public static bool AlwaysFalse(int a)
	{
		return false;
	}

	public static bool Random(int percent)
	{
		// Range(0, 100) returns 0 to 99, so a percent of 30 passes about 30% of the time, 0 never
		// passes, and 100 always passes.
		return UnityEngine.Random.Range(0, 100) < percent;
	}

	public static bool Level(int arg)
	{
		return WebAPIManager.GetInstance().CharacterInfo.Level >= arg;
	}

	public static bool Gold(int arg)
	{
		return WebAPIManager.GetInstance().UserInfo.Gold >= arg;
	}

	public static bool GachaPoint(int arg)
	{
		return WebAPIManager.GetInstance().UserInfo.GachaPoints >= arg;
	}

	public static bool UnlockHoleNum(int arg)
	{
		return CharacterHoleInfo.GetUnlockedHoleCodes().Count() >= arg;
	}

	public static bool LockHoleNum(int arg)
	{
		HoleTable holeTable = MasterDataManager.Instance.Get<HoleTable>();
		// Locked count is the number of holes whose course code is at most lastCourseId, minus the
		// unlocked holes. For example, 27 reachable holes with 20 unlocked gives 7, which passes
		// for any arg up to 7.
		return holeTable.All().Count(hole => hole.master_course_code <= CharacterHoleInfo.lastCourseId) - CharacterHoleInfo.GetUnlockedHoleCodes().Count() >= arg;
	}

	private static bool LastTime(PlayerPrefsManager.CharacterKey key, int daysAgo)
	{
		DateTime lastTime = PlayerPrefsManager.GetDateTime(key);
		// When the stored time equals default(DateTime), the current time is stored, so the first
		// check returns false and counting starts from now.
		if (lastTime.CompareTo(default(DateTime)) == 0)
		{
			PlayerPrefsManager.SetDateTime(key, DateTime.Now);
			lastTime = DateTime.Now;
		}
		// The comparison is strict: with daysAgo 3, it passes only after more than 72 hours.
		return DateTime.Now - lastTime > TimeSpan.FromDays(daysAgo);
	}

	public static bool LastHoleUnlockTime(int daysAgo)
	{
		return LastTime(PlayerPrefsManager.CharacterKey.LastHoleUnlockTime, daysAgo);
	}

	public static bool LastLoginTime(int daysAgo)
	{
		return LastTime(PlayerPrefsManager.CharacterKey.LastLoginTime, daysAgo);
	}

	public static bool LastBattleTime(int daysAgo)
	{
		return LastTime(PlayerPrefsManager.CharacterKey.LastBattleTime, daysAgo);
	}

	public static bool LastChatTime(int daysAgo)
	{
		return LastTime(PlayerPrefsManager.CharacterKey.LastChatTime, daysAgo);
	}

	/// <summary>
	/// The three phases are half-open ranges: announce to start, start to end, and end to expire.
	/// Their argument is ignored.
	/// </summary>
	public static bool EventIsInPreparation(int a)
	{
		if (!EventTable.IsEventExists)
		{
			return false;
		}
		DateTime now = DateTime.Now;
		return EventTable.CurrentEvent.EventAnnounceAt <= now && now < EventTable.CurrentEvent.EventStartAt;
	}

	public static bool EventIsInSession(int a)
	{
		if (!EventTable.IsEventExists)
		{
			return false;
		}
		DateTime now = DateTime.Now;
		return EventTable.CurrentEvent.EventStartAt <= now && now < EventTable.CurrentEvent.EventEndAt;
	}

	public static bool EventIsFinished(int a)
	{
		if (!EventTable.IsEventExists)
		{
			return false;
		}
		DateTime now = DateTime.Now;
		return EventTable.CurrentEvent.EventEndAt <= now && now < EventTable.CurrentEvent.EventExpireAt;
	}
}
