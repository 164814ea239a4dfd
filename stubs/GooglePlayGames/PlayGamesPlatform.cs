// Stand-in for the Google Play Games plugin's platform: once activated it is the Social platform; sign-in succeeds, and scores, achievements and the boards are only logged.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;

		static PlayGamesClientConfiguration configuration;

		public static void InitializeInstance(PlayGamesClientConfiguration config)
		{
			configuration = config;
			Debug.Log("PlayGames: initialize");
		}

		/// <summary>
		/// Returns nothing and makes a new platform on every call, unlike the Google Play Games
		/// plugin, whose Activate returns its single shared instance.
		/// </summary>
		public static void Activate()
		{
			Debug.Log("PlayGames: activate" + (configuration == null ? " without configuration" : "") + (DebugLogEnabled ? " (debug log)" : ""));
			Social.Active = new PlayGamesPlatform();
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			Debug.Log("PlayGames: signed in");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("PlayGames: score " + score + " on " + board);
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("PlayGames: achievement " + achievementID + " " + progress);
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("PlayGames: achievements");
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("PlayGames: leaderboard");
		}
	}
}
