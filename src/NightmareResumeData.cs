/*
 * Stores and restores the data needed to resume a nightmare stage, under four PlayerPrefsManager
 * character keys: the session key, the stage record, the hole progress and the last shot record.
 * The three records are saved as JSON with LitJson's JsonMapper and read back into the matching
 * nested classes. The Load and Resume methods then copy them onto the game's objects. Resume data
 * counts as present only when the session key is non-empty and a stage record exists; ClearAll
 * deletes all four keys.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Holds no fields; all state lives in PlayerPrefs, so the data outlives a restart until it is
/// cleared.
/// </summary>
public static class NightmareResumeData
{
	// ナイトメアの途中からの再開データの有無を判定
	public static bool ExistsResumeData()
	{
		// SessionKeyの存在の確認
		string dataSessionKey = NightmareResumeData.GetSessionKey();
		// Only the session key and the stage record are checked; hole progress and the shot record
		// play no part in whether data exists.
		if (string.IsNullOrEmpty(dataSessionKey))
		{
			return false;
		}
		// ステージ記録データの確認
		var dataStageRecord = NightmareResumeData.GetStageRecordData();
		if (dataStageRecord == null)
		{
			return false;
		}
		return true;
	}
	// ナイトメアの指定のステージから途中からの再開データの有無を判定
	public static bool ExistsResumeData(int stageCode)
	{
		// SessionKeyの存在の確認
		string dataSessionKey = NightmareResumeData.GetSessionKey();
		if (string.IsNullOrEmpty(dataSessionKey))
		{
			return false;
		}
		// ステージ記録データの確認
		var dataStageRecord = NightmareResumeData.GetStageRecordData();
		if (dataStageRecord == null)
		{
			return false;
		}
		// 指定のステージの確認
		if (dataStageRecord.stageCode != stageCode)
		{
			// A record for another stage counts as none; for example, a stored stageCode of 2 with
			// an argument of 1 returns false.
			return false;
		}
		return true;
	}
	// ハードルナイトメアのデータ再開の有無を判定
	public static bool IsHighStage()
	{
		// True only when the stored stageCode equals 1 and a session key is present.
		return NightmareResumeData.ExistsResumeData(1);
	}

	// 再開データの破棄
	public static void ClearAll()
	{
		// Deletes each key separately; there is no single switch marking the data invalid.
		NightmareResumeData.ClearSessionKey();
		NightmareResumeData.ClearStageRecord();
		NightmareResumeData.ClearHoleProgress();
		NightmareResumeData.ClearShotRecord();
	}
	// 再開用セッションキーの破棄
	public static void ClearSessionKey()
	{
		PlayerPrefsManager.Delete(PlayerPrefsManager.CharacterKey.NightmareResumeSessionKey);
	}
	// 再開用ステージ記録データの破棄
	public static void ClearStageRecord()
	{
		PlayerPrefsManager.Delete(PlayerPrefsManager.CharacterKey.NightmareResumeRecord);
	}
	// 再開用ホール進捗データの破棄
	public static void ClearHoleProgress()
	{
		PlayerPrefsManager.Delete(PlayerPrefsManager.CharacterKey.NightmareResumeHole);
	}
	// 再開用ショット記録データの破棄
	public static void ClearShotRecord()
	{
		PlayerPrefsManager.Delete(PlayerPrefsManager.CharacterKey.NightmareResumeShot);
	}

	// 再開用セッションキーの保存
	public static void SaveSessionKey(string sessionKey)
	{
		PlayerPrefsManager.SetString(PlayerPrefsManager.CharacterKey.NightmareResumeSessionKey, sessionKey);
	}
	// 再開用セッションキーの取得
	public static string GetSessionKey()
	{
		return PlayerPrefsManager.GetString(PlayerPrefsManager.CharacterKey.NightmareResumeSessionKey);
	}

	// 各ホールの進捗データ
	public class HoleRecordData
	{
		/// <summary>
		/// LitJson maps public fields by name, so renaming a field makes older saved JSON lose that
		/// value.
		/// </summary>
		public int strokeCount;
		public int playPoints;
	}
	// ステージの進捗データ
	public class StageRecordData
	{
		public int stageCode;
		public int holeNumber;
		public int greenType;
		/// <summary>
		/// Stored as double; SaveStageRecords widens its float wind arguments into these.
		/// </summary>
		public double windAngle;
		public double windVelocity;
		public List<HoleRecordData> holeRecords;
	}

	// ステージの進捗データの保存
	public static void SaveStageRecords(NightmareStageResultData stageResultData, int holeNumber, int greenType, float WindAngle, float WindVelocity)
	{
		var saveData = new StageRecordData();
		saveData.stageCode = stageResultData.stageCode;
		saveData.holeNumber = holeNumber;
		saveData.greenType = greenType;
		saveData.windAngle = WindAngle;
		saveData.windVelocity = WindVelocity;

		saveData.holeRecords = new List<HoleRecordData>();
		// Keeps the order of stageResultData.holeRecords, because LoadStageRecords reads the list
		// back by index.
		foreach(var holeRecord in stageResultData.holeRecords)
		{
			var holeData = new HoleRecordData();
			holeData.strokeCount = holeRecord.StrokeCount;
			holeData.playPoints = holeRecord.GetPlayPoints();
			
			saveData.holeRecords.Add(holeData);
		}
		
		// Overwrites any earlier stage record, so only the latest save remains.
		string saveJsonData = JsonMapper.ToJson(saveData);
		
		PlayerPrefsManager.SetString(PlayerPrefsManager.CharacterKey.NightmareResumeRecord, saveJsonData);
	}

	// ステージの進捗データの取得
	public static StageRecordData GetStageRecordData()
	{
		string saveData = PlayerPrefsManager.GetString(PlayerPrefsManager.CharacterKey.NightmareResumeRecord);
		
		// A missing or empty string gives null, which ExistsResumeData treats as no resume data.
		if (string.IsNullOrEmpty(saveData) == true)
		{
			return null;
		}
		
		return JsonMapper.ToObject<StageRecordData>(saveData);
	}

	// ステージの進捗データの読み込み
	public static void LoadStageRecords(NightmareStageResultData stageResultData)
	{
		StageRecordData loadData = NightmareResumeData.GetStageRecordData();
		if (loadData == null)
		{
			return;
		}
		
		// 指定ホール番号の一つ前まで復元
		for(int ii = 0; ii < loadData.holeNumber - 1; ii++)
		{
			// Restores only the holes before holeNumber: with holeNumber 3, indices 0 and 1 are
			// copied, and with holeNumber 1 or less, none are.
			var holeData = loadData.holeRecords[ii];
			
			// ホールデータの状態復元
			stageResultData.holeRecords[ii].FromNightmareResumeData(holeData);
		}
	}

	// ホールの進捗データ
	public class HoleProgressData
	{
		/// <summary>
		/// Filled by holeRecord.ToNightmareResumeData in SaveHoleProgress, which then sets
		/// stageCode, holeNumber and playerMp.
		/// </summary>
		public int stageCode;
		public int holeNumber;
		public int playerMp;
		
		public bool   isOnGreenOnce;
		public int    strokeCount;
		public int    playPoints;
		public int    groundType;
		public double shotPositionX;
		public double shotPositionY;
		public double shotPositionZ;
	}

	// ホールの進捗データの保存
	public static void SaveHoleProgress(GolfPlayer player, NIGHTMARE_STAGE_HOLE_DATA holeData, HoleRecord holeRecord)
	{
		var saveData = holeRecord.ToNightmareResumeData(player.GolfBall.IsPenalty);
		saveData.stageCode = holeData.master_nightmare_stage_code;
		saveData.holeNumber = holeData.hole_number;
		// The player's MP is saved with the hole so it can be restored to both Mp and BeforeMp.
		saveData.playerMp = player.Mp;
		
		string saveJsonData = JsonMapper.ToJson(saveData);
		
		PlayerPrefsManager.SetString(PlayerPrefsManager.CharacterKey.NightmareResumeHole, saveJsonData);
	}

	// ホールの進捗データの取得
	public static HoleProgressData GetHoleProgressData()
	{
		// A missing or empty string gives null, and LoadHoleProgress then changes nothing.
		string saveData = PlayerPrefsManager.GetString(PlayerPrefsManager.CharacterKey.NightmareResumeHole);
		
		if (string.IsNullOrEmpty(saveData) == true)
		{
			return null;
		}
		
		return JsonMapper.ToObject<HoleProgressData>(saveData);
	}

	// ホールの進捗データの読み込み
	public static void LoadHoleProgress(GolfPlayer player, HoleRecord holeRecord)
	{
		HoleProgressData loadData = NightmareResumeData.GetHoleProgressData();
		if (loadData == null)
		{
			return;
		}
		
		holeRecord.FromNightmareResumeData(loadData);
		// Mp and BeforeMp both get the saved value, so they start out equal after resuming.
		player.Mp       = loadData.playerMp;
		player.BeforeMp = loadData.playerMp;
	}

	// ショット記録データ
	public class ShotRecordData
	{
		public int clubType;
		public int curveId;
		public int skillCode;
		public int skillLevel;
		public double shotAngle;
		public double shotPower;
		public double shotImpactPoint;
		public double shotImpactRate;
	}

	// ショット記録データの保存
	public static void SaveShotRecord(ShotRecord record)
	{
		// ShotRecord builds the ShotRecordData itself; only one shot is kept and each save
		// replaces the last.
		var saveData = record.ToNightmareResumeData();
		
		string saveJsonData = JsonMapper.ToJson(saveData);
		
		PlayerPrefsManager.SetString(PlayerPrefsManager.CharacterKey.NightmareResumeShot, saveJsonData);
	}

	// ショット記録データの保存再開
	public static bool ResumeShotRecord(ShotRecord shotRecord)
	{
		// Reads and applies in one step, unlike the stage and hole data, which have a separate Get
		// method.
		string saveData = PlayerPrefsManager.GetString(PlayerPrefsManager.CharacterKey.NightmareResumeShot);
		if (string.IsNullOrEmpty(saveData) == true)
		{
			return false;
		}
		
		// A null result is treated the same as a missing record, and nothing is applied.
		var loadData = JsonMapper.ToObject<ShotRecordData>(saveData);
		if (loadData == null)
		{
			return false;
		}
		
		// True means the shot record was restored from the saved data.
		shotRecord.FromNightmareResumeData(loadData);
		
		return true;
	}
}
