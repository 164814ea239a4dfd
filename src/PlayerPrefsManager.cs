/*
 * Wraps Unity's PlayerPrefs so that every read and write goes through an enum key. Key turns the
 * enum value into the stored string, scoped by the current user or character id taken from
 * WebAPIManager. The bool, DateTime and one-time-flag helpers are built on the int and string
 * stores. User and character keys can only be built once WebAPIManager holds that user or
 * character.
 */
using System;
using UnityEngine;

/// <summary>
/// PlayerPrefs under typed keys: an AppKey is stored once per device, a UserKey per logged-in user
/// and a CharacterKey per logged-in character.
/// </summary>
public static class PlayerPrefsManager
{
	/// <summary>
	/// These are stored under the bare member name, so one value is shared by everyone who uses the
	/// device.
	/// </summary>
	public enum AppKey
	{
		LoginId,
		BaseLoginId,
		ExistUser,
		BGMVolumeDefault,
		SEVolumeDefault,
		EquipEffectDisabled,
		SkillCutInDisabled,
		BGMVolume,
		SEVolume,
	}

	public enum UserKey
	{
		TermsOfServiceAgreement,
		TermsOfServiceAgreementVersion,
		SmartictAdminNotice,
		BoxGachaExplainDialog,
		ClassRewardWindow,
		EnchantCompositionCount,
		EnchantCompositionExplainFlag,
		NormalCompositionCount,
		LoginBonusScenario,
	}

	public enum CharacterKey
	{
		CostOverShow,
		DriconScore,
		HardModeAppearance,
		LastBattleTime,
		LastChatMessageTimestamp,
		LastChatTime,
		LastHoleUnlockTime,
		LastLoginTime,
		LastMiniChatMessageCoolTimestamp,
		LastMiniChatMessageId,
		LastMiniChatMessageTimestamp,
		NewUnlockedHoleList,
		NightmareResumeHole,
		NightmareResumeRecord,
		NightmareResumeSessionKey,
		NightmareResumeShot,
		NoticeShowLastTime,
		LastRankPoints,
		PrefsMp,
	}

	/// <summary>
	/// For example, AppKey.BGMVolume is stored as "BGMVolume", and UserKey.LoginBonusScenario for
	/// user 42 as "User42.LoginBonusScenario". The member's name is part of the key, so renaming a
	/// member leaves values saved under the old name unread, while reordering members changes
	/// nothing.
	/// </summary>
	static string Key<K>(K key)
	{
		if (key is UserKey)
		{
			return string.Format("User{0}.{1}", WebAPIManager.GetInstance().UserInfo.Id, key);
		}
		if (key is CharacterKey)
		{
			return string.Format("Character{0}.{1}", WebAPIManager.GetInstance().CharacterInfo.Id, key);
		}
		return key.ToString();
	}

	public static int GetInt<K>(K key, int defaultValue = 0) { return PlayerPrefs.GetInt(Key(key), defaultValue); }
	public static void SetInt<K>(K key, int value) { PlayerPrefs.SetInt(Key(key), value); }

	public static float GetFloat<K>(K key, float defaultValue = 0f) { return PlayerPrefs.GetFloat(Key(key), defaultValue); }
	public static void SetFloat<K>(K key, float value) { PlayerPrefs.SetFloat(Key(key), value); }

	public static string GetString<K>(K key, string defaultValue = "") { return PlayerPrefs.GetString(Key(key), defaultValue); }
	public static void SetString<K>(K key, string value) { PlayerPrefs.SetString(Key(key), value); }

	/// <summary>
	/// A bool is stored as 1 or 0, and any nonzero int under the key reads as true.
	/// </summary>
	public static bool GetBool<K>(K key, bool defaultValue = false) { return GetInt(key, defaultValue ? 1 : 0) != 0; }
	public static void SetBool<K>(K key, bool value) { SetInt(key, value ? 1 : 0); }

	/// <summary>
	/// A time never stored reads as default(DateTime).
	/// </summary>
	public static DateTime GetDateTime<K>(K key)
	{
		string value = GetString(key);
		// The time is kept as the decimal text of DateTime.ToBinary, which also keeps its Kind.
		// Text that is not a long makes long.Parse throw.
		return string.IsNullOrEmpty(value) ? default(DateTime) : DateTime.FromBinary(long.Parse(value));
	}

	public static void SetDateTime<K>(K key, DateTime value) { SetString(key, value.ToBinary().ToString()); }

	public static void Delete<K>(K key) { PlayerPrefs.DeleteKey(Key(key)); }

	/// <summary>True only the first time it is read for the key.</summary>
	public static bool ReadOnceFlag<K>(K key)
	{
		// The flag shares its storage with GetBool and SetBool on the same key, so Delete makes
		// the next read true again.
		if (GetBool(key))
		{
			return false;
		}
		SetBool(key, true);
		return true;
	}
}
