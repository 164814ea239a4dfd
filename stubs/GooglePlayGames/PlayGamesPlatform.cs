// Stand-in for the Google Play Games plugin's platform: setting it up is only logged.
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;

		static PlayGamesClientConfiguration configuration;

		public static void InitializeInstance(PlayGamesClientConfiguration config)
		{
			configuration = config;
			Debug.Log("PlayGames: initialize");
		}

		public static void Activate()
		{
			Debug.Log("PlayGames: activate" + (configuration == null ? " without configuration" : "") + (DebugLogEnabled ? " (debug log)" : ""));
		}
	}
}
