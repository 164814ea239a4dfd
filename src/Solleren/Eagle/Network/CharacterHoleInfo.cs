using System;
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>キャラクターのコース情報</summary>
	[System.Serializable]
	public class CharacterHoleInfo
	{
		public int CharacterId { get; set; }
		public int MasterHoleCode { get; set; }
		public int? StrokeRecord { get; set; }
		public int? PlayPointsRecord { get; set; }

		/// <summary>The weakest unlocked course's code, as the last login gave it.</summary>
		public static int lastCourseId;

		/// <summary>The codes of the unlocked holes, as the last hole list registered them.</summary>
		public static List<int> GetUnlockedHoleCodes()
		{
			var holes = global::Eagle.SharedObjectManager.Get(Hole.sharedKeyUnlockHoleList) as List<CharacterHoleInfo>;
			return holes == null ? new List<int>() : holes.ConvertAll(hole => hole.MasterHoleCode);
		}

		/// <summary>JSONデータからの作成</summary>
		public static CharacterHoleInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new CharacterHoleInfo();
			JsonData v;
			if (jsonData.TryGetValue("characterId", out v)) instance.CharacterId = (int)v;
			if (jsonData.TryGetValue("masterHoleCode", out v)) instance.MasterHoleCode = (int)v;
			if (jsonData.TryGetValue("strokeRecord", out v)) instance.StrokeRecord = (int?)v;
			if (jsonData.TryGetValue("playPointsRecord", out v)) instance.PlayPointsRecord = (int?)v;
			if (jsonData.TryGetValue("windAngle", out v)) instance.WindAngle = (float)(double)v;
			if (jsonData.TryGetValue("windVelocity", out v)) instance.WindVelocity = (float)(double)v;
			return instance;
		}

		public static List<CharacterHoleInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<CharacterHoleInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}

		/// <summary>The shared object key of the session key that StartHole registers.</summary>
		public static readonly string sharedKeySession = "HoleSessionKey";

		/// <summary>The wind of the hole's play: its direction in degrees and its velocity.</summary>
		public float WindAngle { get; set; }
		public float WindVelocity { get; set; }

		/// <summary>The green (the cup's position) to play; unset, the course chooses one.</summary>
		public int? GreenType { get; set; }

		/// <summary>The recorded play of the opponent, if the hole has one.</summary>
		public HolePlayRecordInfo PlayRecordInfo { get; set; }

		/// <summary>The character who tees off first.</summary>
		public int HonorCharacterId { get; set; }

		public HOLE_DATA GetHoleData()
		{
			return MasterDataManager.Instance.Get<HoleTable>().Get(MasterHoleCode);
		}

		public bool IsEnemyDataPresent()
		{
			return PlayRecordInfo != null;
		}

		/// <summary>
		/// Asks the server for the hole's play (its wind), then opens the golf course in single play.
		/// </summary>
		public void ConfirmHole()
		{
			var manager = WebAPIManager.GetInstance();
			var task = manager.WebAPI.Interface.ConfirmHoleAsync(manager.UserInfo.SelectedCharacterId, MasterHoleCode).OnComplete(t => {
				if (!t.IsCompleted)
				{
					return;
				}
				global::Eagle.GameMode.Current = global::Eagle.GameMode.Type.SinglePlay;
				global::Eagle.SharedObjectManager.Register(t.Result.CharacterHoleInfo);
				global::Eagle.SceneSelector.LoadGolfCourseScene();
			});
			manager.WebAPI.StartTask(task, ConfirmHole, true);
		}

		public static void ConfirmHole(HOLE_DATA holeData)
		{
			var characterId = WebAPIManager.GetInstance().UserInfo.SelectedCharacterId;
			new CharacterHoleInfo { CharacterId = characterId, MasterHoleCode = holeData.code }.ConfirmHole();
		}

		/// <summary>
		/// Starts the hole's session on the server, which spends the stamina; the session key is kept
		/// for the hole's finish.
		/// </summary>
		public void StartHole(Action onStarted)
		{
			var manager = WebAPIManager.GetInstance();
			var task = manager.WebAPI.Interface.StartHoleAsync(manager.UserInfo.SelectedCharacterId, MasterHoleCode).OnComplete(t => {
				if (!t.IsCompleted)
				{
					return;
				}
				global::Eagle.SharedObjectManager.Register(sharedKeySession, t.Result.SessionKey);
				manager.CharacterInfo.UseStamina(GetHoleData().stamina_cost);
				LoadTeamEventScores(onStarted);
			});
			manager.WebAPI.StartTask(task, () => StartHole(onStarted), true);
		}

		// A hole of the team event's course: the scores before it, against which its result dialog
		// tells the points gained, whichever way the player came to the hole.
		void LoadTeamEventScores(Action onLoaded)
		{
			var teamEvent = TeamEventTable.CurrentEvent;
			if (teamEvent == null || GetHoleData().master_course_code != teamEvent.CurrentTargetCourseCode)
			{
				if (onLoaded != null)
				{
					onLoaded();
				}
				return;
			}
			var manager = WebAPIManager.GetInstance();
			var task = manager.WebAPI.Interface.GetTeamEventInfoAsync(manager.CharacterInfo.Id, teamEvent.code).OnComplete(t => {
				if (!t.IsCompleted)
				{
					return;
				}
				TeamEventHUD.ShareScores(t.Result);
				if (onLoaded != null)
				{
					onLoaded();
				}
			});
			manager.WebAPI.StartTask(task, () => LoadTeamEventScores(onLoaded), true);
		}

		/// <summary>The unlocked holes, as the last hole list registered them.</summary>
		public static List<CharacterHoleInfo> GetUnlockedHoleInfoList()
		{
			var holes = global::Eagle.SharedObjectManager.Get(Hole.sharedKeyUnlockHoleList) as List<CharacterHoleInfo>;
			if (holes == null)
			{
				holes = new List<CharacterHoleInfo>();
				global::Eagle.SharedObjectManager.Register(Hole.sharedKeyUnlockHoleList, holes);
			}
			return holes;
		}

		public static CharacterHoleInfo GetUnlockedHoleInfo(int masterHoleCode)
		{
			return GetUnlockedHoleInfoList().Find(hole => hole.MasterHoleCode == masterHoleCode);
		}

		/// <summary>Puts the hole's info in the list, in place of the one it had.</summary>
		public static void AddUnlockedHoleInfo(CharacterHoleInfo info)
		{
			var holes = GetUnlockedHoleInfoList();
			holes.RemoveAll(hole => hole.MasterHoleCode == info.MasterHoleCode);
			holes.Add(info);
		}

		/// <summary>
		/// Adds the newly unlocked holes, with no records yet, keeps them for their NPC windows and
		/// notes the time of the unlock.
		/// </summary>
		public static void AddUnlockedHoleIds(List<int> holeIds)
		{
			if (holeIds == null || holeIds.Count == 0)
			{
				return;
			}
			var characterId = WebAPIManager.GetInstance().UserInfo.SelectedCharacterId;
			foreach (var holeId in holeIds)
			{
				if (GetUnlockedHoleInfo(holeId) == null)
				{
					AddUnlockedHoleInfo(new CharacterHoleInfo { CharacterId = characterId, MasterHoleCode = holeId });
				}
				UnlockedHoleNPCWindow.AddUnlockedHoleId(holeId);
			}
			PlayerPrefsManager.SetDateTime(PlayerPrefsManager.CharacterKey.LastHoleUnlockTime, DateTime.Now);
		}

		/// <summary>
		/// The sprite of a score against par ("HoleInOne", "Eagle", ... "DoubleBogey"); null past
		/// those.
		/// </summary>
		public static string GetScoreSpriteName(int stroke, int par)
		{
			if (stroke == 1)
			{
				return "HoleInOne";
			}
			switch (stroke - par)
			{
			case -4: return "Condor";
			case -3: return "Albatross";
			case -2: return "Eagle";
			case -1: return "Birdie";
			case 0: return "Par";
			case 1: return "Bogey";
			case 2: return "DoubleBogey";
			}
			return null;
		}

		/// <summary>The replay battle the hole is played in, and the battle whose records it plays against (0 for none).</summary>
		public int ReplayBattleId { get; set; }
		public int ParentBattleId { get; set; }
		public int HoleSetCode { get; set; }

		/// <summary>The codes of the courses with an unlocked hole.</summary>
		public static List<int> GetUnlockedCourseCodes()
		{
			var codes = new List<int>();
			foreach (var hole in GetUnlockedHoleInfoList())
			{
				int course = hole.GetHoleData().master_course_code;
				if (!codes.Contains(course))
				{
					codes.Add(course);
				}
			}
			return codes;
		}

		/// <summary>The battle's progress: the index of the hole in the set, and the scores of the holes before.</summary>
		public int CurrentHoleSetIndex { get; set; }
		public int PlayerTotalScore { get; set; }
		public int EnemyTotalScore { get; set; }

		HOLE_SET_DATA GetHoleSetData()
		{
			return MasterDataManager.Instance.Get<HoleSetTable>().Get(HoleSetCode);
		}

		public int GetHoleCount()
		{
			return GetHoleSetData().master_hole_code.Count;
		}

		/// <summary>The hole after this one in the set, or null after the last.</summary>
		public int? GetNextHoleCode()
		{
			var holes = GetHoleSetData().master_hole_code;
			return CurrentHoleSetIndex + 1 < holes.Count ? holes[CurrentHoleSetIndex + 1] : (int?)null;
		}

		public int GetEnemyScore()
		{
			return PlayRecordInfo.GetScore();
		}

		/// <summary>The lower score of the hole takes the honor; a tie keeps it.</summary>
		public void UpdateHonorCharacterId(List<GolfPlayer> players, int score)
		{
			var enemy = players.Find(p => p.IsReplay);
			if (enemy == null)
			{
				return;
			}
			if (score < enemy.GetScore())
			{
				HonorCharacterId = players.Find(p => !p.IsReplay).CharacterInfo.Id;
			}
			else if (enemy.GetScore() < score)
			{
				HonorCharacterId = enemy.CharacterInfo.Id;
			}
		}

		/// <summary>Tells the server that the battle plays this hole now, then starts it.</summary>
		public void DecideReplayBattleHole(Action onDecided)
		{
			var manager = WebAPIManager.GetInstance();
			var task = manager.WebAPI.Interface.DecideReplayBattleHoleAsync(manager.UserInfo.SelectedCharacterId, ReplayBattleId, MasterHoleCode).OnComplete(t => {
				if (!t.IsCompleted)
				{
					return;
				}
				if (onDecided != null)
				{
					onDecided();
				}
			});
			manager.WebAPI.StartTask(task, () => DecideReplayBattleHole(onDecided), true);
		}

		/// <summary>
		/// Starts the battle's hole on the server, which answers the opponent's record of it, and
		/// opens the golf course on it with the record's green and wind.
		/// </summary>
		public void StartReplayBattle()
		{
			var manager = WebAPIManager.GetInstance();
			var task = manager.WebAPI.Interface.StartReplayBattleHoleAsync(manager.UserInfo.SelectedCharacterId, ReplayBattleId, MasterHoleCode).OnComplete(t => {
				if (!t.IsCompleted)
				{
					return;
				}
				PlayRecordInfo = t.Result.HolePlayRecordInfo;
				GreenType = PlayRecordInfo.CupPosition;
				WindAngle = PlayRecordInfo.WindDirection;
				WindVelocity = PlayRecordInfo.WindForce;
				global::Eagle.SceneSelector.LoadReplayBattleGolfCourse(this);
			});
			manager.WebAPI.StartTask(task, StartReplayBattle, true);
		}

		/// <summary>The trial event, round and stage that the hole is played as; event code 0 for none.</summary>
		public int TrialEventCode { get; set; }
		public int TrialEventRoundCount { get; set; }
		public int TrialEventStageNumber { get; set; }

		TRIAL_EVENT_STAGE_DATA trialStage;

		public bool IsTrialEvent
		{
			get { return TrialEventCode != 0; }
		}

		public TRIAL_EVENT_STAGE_DATA GetTrialEventStage()
		{
			return System.Linq.Enumerable.First(TrialEventStageTable.GetRoundStageDataList(TrialEventCode, TrialEventRoundCount), stage => stage.stage_number == TrialEventStageNumber);
		}

		/// <summary>
		/// The stage to play: its hole, and with the boss's play the cup position and wind it was
		/// played in.
		/// </summary>
		public void SetTrialEventStage(TRIAL_EVENT_STAGE_DATA stage)
		{
			trialStage = stage;
			MasterHoleCode = stage.master_hole_code;
			if (PlayRecordInfo != null)
			{
				GreenType = PlayRecordInfo.CupPosition;
				WindAngle = PlayRecordInfo.WindDirection;
				WindVelocity = PlayRecordInfo.WindForce;
			}
		}

		public TRIAL_STAGE_DATA GetTrialStage()
		{
			return trialStage;
		}

		/// <summary>
		/// Starts the stage's session on the server, which spends the stamina; the session key is kept
		/// for the stage's finish.
		/// </summary>
		public void StartTrialStage(Action onStarted)
		{
			var manager = WebAPIManager.GetInstance();
			var task = manager.WebAPI.Interface.StartTrialEventStageAsync(CharacterId, TrialEventCode, TrialEventRoundCount, TrialEventStageNumber).OnComplete(t => {
				if (!t.IsCompleted || !t.Result.Allowed)
				{
					return;
				}
				global::Eagle.SharedObjectManager.Register(sharedKeySession, t.Result.SessionKey);
				manager.CharacterInfo.UseStamina(trialStage.stamina_cost);
				if (onStarted != null)
				{
					onStarted();
				}
			});
			manager.WebAPI.StartTask(task, () => StartTrialStage(onStarted), true);
		}

		/// <summary>The distance challenge's event that the hole is driven in; 0 for none.</summary>
		public int DriconEventCode { get; set; }

		/// <summary>The nightmare stage's hole that the hole is played as, and the stage so far.</summary>
		public NIGHTMARE_STAGE_HOLE_DATA NightmareStageHoleData { get; set; }
		public NightmareStageResultData NightmareStageResultData { get; set; }

		public void SetNightmareHoleResult(HoleRecord holeRecord)
		{
			NightmareStageResultData.holeRecords[NightmareStageHoleData.hole_number - 1] = holeRecord;
		}

		/// <summary>
		/// The hole is holed out: its record goes into the stage's; after the stage's last hole the
		/// stage is finished on the server and the resume data cleared.
		/// </summary>
		public void FinishNightmareHole(HoleRecord holeRecord, Action onFinished)
		{
			SetNightmareHoleResult(holeRecord);
			if (!NightmareStageHoleData.IsLastHole)
			{
				onFinished();
				return;
			}
			var manager = WebAPIManager.GetInstance();
			var result = NightmareStageResultData;
			var task = manager.WebAPI.Interface.FinishNightmareStageAsync(CharacterId, NightmareResumeData.GetSessionKey(), result.stageCode, result.TotalStrokeCount).OnComplete(t => {
				if (!t.IsCompleted)
				{
					return;
				}
				manager.CharacterInfo = t.Result.CharacterInfo;
				manager.UserInfo = t.Result.UserInfo;
				NightmareResumeData.ClearAll();
				onFinished();
			});
			manager.WebAPI.StartTask(task, () => FinishNightmareHole(holeRecord, onFinished), true);
		}
	}
}
