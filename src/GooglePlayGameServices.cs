/*
 * Connects the game to Google Play Games. One persistent component signs the player in, reports
 * the character's play points to one leaderboard, and unlocks hole achievements based on the
 * player's unlocked hole codes. Create makes the instance once, and Start calls Login. The
 * authentication callback sets the logged-in flag and raises onLoggedin. The static UpdateAll,
 * UpdateLeaderBoard and UpdateAchievements do nothing until Create has run. The reporting methods
 * skip the service calls while the player is signed out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solleren.Eagle.Network;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GooglePlayGameServices : MonoBehaviour
{
	public static GooglePlayGameServices Instance;

	private bool isLoggedin;

	private bool leaderBoardUpdated;

	private List<IAchievement> achievements = new List<IAchievement>();

	/// <summary>
	/// Achievement ids whose progress report succeeded; Unlock checks this list so it does not send
	/// them again.
	/// </summary>
	private List<string> updatedAchievementIds = new List<string>();

	private static readonly string TotalPlayPoint = "LEADERBOARD_ID_TOTAL_PLAY_POINT";

	/// <summary>
	/// Maps hole codes to achievement ids. An achievement is unlocked when its key appears among
	/// the player's unlocked hole codes.
	/// </summary>
	private static readonly Dictionary<int, string> HoleAchievements = new Dictionary<int, string>
	{
		{ 1001, "ACHIEVEMENT_ID_HOLE_1001" },
		{ 10, "ACHIEVEMENT_ID_HOLE_10" },
		{ 1010, "ACHIEVEMENT_ID_HOLE_1010" },
		{ 19, "ACHIEVEMENT_ID_HOLE_19" },
		{ 1019, "ACHIEVEMENT_ID_HOLE_1019" },
		{ 28, "ACHIEVEMENT_ID_HOLE_28" },
		{ 1028, "ACHIEVEMENT_ID_HOLE_1028" },
		{ 37, "ACHIEVEMENT_ID_HOLE_37" },
		{ 1037, "ACHIEVEMENT_ID_HOLE_1037" },
		{ 46, "ACHIEVEMENT_ID_HOLE_46" },
		{ 1046, "ACHIEVEMENT_ID_HOLE_1046" },
		{ 55, "ACHIEVEMENT_ID_HOLE_55" },
		{ 1055, "ACHIEVEMENT_ID_HOLE_1055" }
	};

	public event Action onLoggedin;

	public static void Create()
	{
		if (Instance == null)
		{
			GameObject go = new GameObject("GooglePlayGameServices");
			Instance = go.AddComponent<GooglePlayGameServices>();
		}
	}

	public static bool IsEnabled
	{
		get
		{
			// The debug feature alone is enough to enable the service.
			if (EnabledFeatures.Instance.IsFeatureEnabled("GooglePlayGameServices") || isDebugMode)
			{
				return true;
			}
			return false;
		}
	}

	private static bool isDebugMode
	{
		get
		{
			if (EnabledFeatures.Instance.IsFeatureEnabled("GooglePlayGameServicesDebug"))
			{
				return true;
			}
			return false;
		}
	}

	private static void DebugLog(string message)
	{
		if (isDebugMode)
		{
			Debug.Log(message);
		}
	}

	public bool IsLoggedin
	{
		get
		{
			return isLoggedin;
		}
	}

	public bool LeaderBoardUpdated
	{
		get
		{
			return leaderBoardUpdated;
		}
	}

	private void Awake()
	{
		// The instance survives scene loads, so the login state and the reported-id list carry
		// across scenes.
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	private void Start()
	{
		Login();
	}

	public void Login()
	{
		// The flag is cleared first, so IsLoggedin reads false until authentication answers.
		isLoggedin = false;
		PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(configuration);
		PlayGamesPlatform.DebugLogEnabled = isDebugMode;
		PlayGamesPlatform.Activate();
		// Authentication completes asynchronously. onLoggedin fires only on success, and only for
		// handlers already attached by then.
		Social.localUser.Authenticate(delegate(bool success)
		{
			isLoggedin = success;
			if (success && this.onLoggedin != null)
			{
				this.onLoggedin();
			}
		});
	}

	public void ShowAchievements()
	{
		Social.ShowAchievementsUI();
	}

	public void ShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}

	public static void UpdateAll()
	{
		UpdateLeaderBoard();
		UpdateAchievements();
	}

	public static void UpdateLeaderBoard()
	{
		if (Instance != null)
		{
			Instance.UpdateLeaderBoardScores();
		}
	}

	public void UpdateLeaderBoardScores()
	{
		Solleren.Eagle.Network.CharacterInfo characterInfo = WebAPIManager.GetInstance().CharacterInfo;
		// The log runs before the login check, so it appears even when no score is sent.
		DebugLog($"Update LeaderBoard {TotalPlayPoint} {characterInfo.PlayPoints}");
		if (IsLoggedin)
		{
			// The callback ignores its result, so leaderBoardUpdated becomes true once the report
			// finishes, whether or not it succeeded.
			Social.ReportScore(characterInfo.PlayPoints, TotalPlayPoint, delegate
			{
				leaderBoardUpdated = true;
			});
		}
	}

	public static void UpdateAchievements()
	{
		if (Instance != null)
		{
			Instance.UpdateHoleAchievements();
		}
	}

	public void UpdateHoleAchievements()
	{
		// The loop runs over the table rather than the unlocked list, so only hole codes with an
		// achievement id are considered.
		List<int> unlockedHoleCodes = CharacterHoleInfo.GetUnlockedHoleCodes();
		foreach (KeyValuePair<int, string> holeAchievement in HoleAchievements)
		{
			int holeCode = holeAchievement.Key;
			string achievementId = holeAchievement.Value;
			if (unlockedHoleCodes.Contains(holeCode))
			{
				DebugLog("Unlock Achievement " + achievementId);
				Unlock(achievementId);
			}
		}
	}

	private void Unlock(string id)
	{
		// Signed-out sessions, empty ids and ids already reported successfully are skipped.
		if (!IsLoggedin || string.IsNullOrEmpty(id) || updatedAchievementIds.Contains(id))
		{
			return;
		}
		IAchievement achievement = achievements.Where(a => a.id == id).FirstOrDefault();
		if (achievement == null || !achievement.completed)
		{
			// 100.0 reports full completion. Only a successful report records the id, so a failed
			// one is sent again on the next update.
			Social.ReportProgress(id, 100.0, delegate(bool success)
			{
				if (success)
				{
					updatedAchievementIds.Add(id);
				}
			});
		}
	}
}
