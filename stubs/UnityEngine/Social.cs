// Stand-in for Unity's Social API: with no platform active it only logs and reports failure.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>
		/// This stays null until it is set, so every call logs and fails, whereas Unity starts with
		/// a local platform that keeps scores and achievements in memory.
		/// </summary>
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser { get { return Active != null ? Active.localUser : new NoUser(); } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (Active != null) Active.ReportScore(score, board, callback);
			else Fail("ReportScore " + board + " " + score, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (Active != null) Active.ReportProgress(achievementID, progress, callback);
			else Fail("ReportProgress " + achievementID + " " + progress, callback);
		}

		public static void ShowAchievementsUI()
		{
			if (Active != null) Active.ShowAchievementsUI();
			else Debug.Log("Social: ShowAchievementsUI");
		}

		public static void ShowLeaderboardUI()
		{
			if (Active != null) Active.ShowLeaderboardUI();
			else Debug.Log("Social: ShowLeaderboardUI");
		}

		static void Fail(string what, Action<bool> callback)
		{
			Debug.Log("Social: " + what);
			if (callback != null) callback(false);
		}

		class NoUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { Fail("Authenticate", callback); }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
	}
}
