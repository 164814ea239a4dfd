using System;
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>キャラクター情報</summary>
	[System.Serializable]
	public class CharacterInfo
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public int Gender { get; set; }
		public int Level { get; set; }
		public int Experience { get; set; }
		public int Rank { get; set; }
		public int RankPoints { get; set; }
		public int PlayPoints { get; set; }
		public int? GuildId { get; set; }
		public int GuildMembershipType { get; set; }
		public int Mp { get; set; }
		public int MaxStamina { get; set; }
		public int MaxStorage { get; set; }
		public int BuyableStorage { get; set; }
		public int PresentItemCount { get; set; }
		public string LastLoginTime { get; set; }
		public bool ResetRankFlag { get; set; }
		public bool BelongToGraveGuild { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static CharacterInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new CharacterInfo();
			JsonData v;
			if (jsonData.TryGetValue("id", out v)) instance.Id = (int)v;
			if (jsonData.TryGetValue("name", out v)) instance.Name = (string)v;
			if (jsonData.TryGetValue("gender", out v)) instance.Gender = (int)v;
			if (jsonData.TryGetValue("level", out v)) instance.Level = (int)v;
			if (jsonData.TryGetValue("experience", out v)) instance.Experience = (int)v;
			if (jsonData.TryGetValue("rank", out v)) instance.Rank = (int)v;
			if (jsonData.TryGetValue("rankPoints", out v)) instance.RankPoints = (int)v;
			if (jsonData.TryGetValue("playPoints", out v)) instance.PlayPoints = (int)v;
			if (jsonData.TryGetValue("guildId", out v)) instance.GuildId = (int?)v;
			if (jsonData.TryGetValue("guildMembershipType", out v)) instance.GuildMembershipType = (int)v;
			if (jsonData.TryGetValue("mp", out v)) instance.Mp = (int)v;
			if (jsonData.TryGetValue("maxStamina", out v)) instance.MaxStamina = (int)v;
			if (jsonData.TryGetValue("maxStorage", out v)) instance.MaxStorage = (int)v;
			if (jsonData.TryGetValue("buyableStorage", out v)) instance.BuyableStorage = (int)v;
			if (jsonData.TryGetValue("presentItemCount", out v)) instance.PresentItemCount = (int)v;
			if (jsonData.TryGetValue("lastLoginTime", out v)) instance.LastLoginTime = (string)v;
			if (jsonData.TryGetValue("resetRankFlag", out v)) instance.ResetRankFlag = (bool)v;
			if (jsonData.TryGetValue("belongToGraveGuild", out v)) instance.BelongToGraveGuild = (bool)v;
			if (jsonData.TryGetValue("stamina", out v)) instance.Stamina = (int)v;
			if (jsonData.TryGetValue("staminaUpdatedAt", out v)) instance.StaminaUpdatedAt = (string)v;
			return instance;
		}

		public static List<CharacterInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<CharacterInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}

		/// <summary>The stamina when the server last counted it, at StaminaUpdatedAt.</summary>
		public int Stamina { get; set; }
		public string StaminaUpdatedAt { get; set; }

		/// <summary>One stamina point comes back every 120 seconds.</summary>
		const int staminaRecoverySeconds = 120;

		double StaminaElapsedSeconds
		{
			get { return string.IsNullOrEmpty(StaminaUpdatedAt) ? 0 : (DateTime.Now - DateTime.Parse(StaminaUpdatedAt)).TotalSeconds; }
		}

		/// <summary>The stamina now: the counted stamina and the points recovered since, up to the maximum.</summary>
		public int ExpectedStamina
		{
			get
			{
				if (Stamina >= MaxStamina) return Stamina;
				return Math.Min(MaxStamina, Stamina + (int)(StaminaElapsedSeconds / staminaRecoverySeconds));
			}
		}

		public bool IsStaminaMax()
		{
			return ExpectedStamina >= MaxStamina;
		}

		/// <summary>The share of the maximum stamina that is there now.</summary>
		public float StaminaRecoveryProgressRate
		{
			get { return MaxStamina > 0 ? Math.Min(1f, (float)ExpectedStamina / MaxStamina) : 1f; }
		}

		/// <summary>The seconds recovered towards the next stamina point.</summary>
		public float GetStaminaRestoredSeconds()
		{
			return (float)(StaminaElapsedSeconds % staminaRecoverySeconds);
		}

		/// <summary>How far the experience has come from this level towards the next; 1 at the top level.</summary>
		public float ExperienceProgressRate
		{
			get
			{
				var levels = MasterDataManager.Instance.Get<LevelTable>();
				LEVEL_DATA current = levels.Get(Level), next = levels.Get(Level + 1);
				if (current == null || next == null) return 1f;
				return Math.Min(1f, (float)(Experience - current.experience) / (next.experience - current.experience));
			}
		}

		/// <summary>Rank and points as one figure: each rank is 1000 points.</summary>
		public int GetTotalRankPoints()
		{
			return Rank * 1000 + RankPoints;
		}

		public void SaveLastRankPoints()
		{
			PlayerPrefsManager.SetInt(PlayerPrefsManager.CharacterKey.LastRankPoints, GetTotalRankPoints());
		}

		/// <summary>The team's master or sub-master.</summary>
		public bool IsGuildAdmin()
		{
			return GuildId != null && (GuildMembershipType == (int)GUILD_MEMBERSHIP_TYPE.MASTER || GuildMembershipType == (int)GUILD_MEMBERSHIP_TYPE.SUBMASTER);
		}

		/// <summary>Spends stamina as the server does when a play starts.</summary>
		public void UseStamina(int cost)
		{
			Stamina = ExpectedStamina - cost;
			StaminaUpdatedAt = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
		}

		/// <summary>In the demotion zone: a lost battle takes the character down a class.</summary>
		public bool IsRankDemotive()
		{
			return Rank > 0 && RankPoints < PlayerRankTable.GetRankData(Rank).battle_points;
		}

		/// <summary>In the promotion zone: a won battle takes the character up a class.</summary>
		public bool IsRankPromotive()
		{
			return PlayerRankTable.GetRankData(Rank + 1) != null && RankPoints + PlayerRankTable.GetRankData(Rank).battle_points >= 1000;
		}

		/// <summary>The MP of golf play, kept on the device; the character's MP until it is first kept.</summary>
		public int PrefsMp
		{
			get { return PlayerPrefsManager.GetInt(PlayerPrefsManager.CharacterKey.PrefsMp, Mp); }
			set { PlayerPrefsManager.SetInt(PlayerPrefsManager.CharacterKey.PrefsMp, value); }
		}

		/// <summary>
		/// Asks the server whether the trial event stage can be played, then opens the golf course on it.
		/// </summary>
		public void ConfirmTrialEventStage(CharacterHoleInfo holeInfo)
		{
			var webAPI = WebAPIManager.GetInstance().WebAPI;
			var task = webAPI.Interface.ConfirmTrialEventStageAsync(Id, holeInfo.TrialEventCode, holeInfo.TrialEventRoundCount, holeInfo.TrialEventStageNumber).OnComplete(t => {
				if (!t.IsCompleted || !t.Result.Allowed)
				{
					return;
				}
				global::Eagle.GameMode.Current = global::Eagle.GameMode.Type.TrialStage;
				global::Eagle.SharedObjectManager.Register(holeInfo);
				global::Eagle.SceneSelector.LoadGolfCourseScene();
			});
			webAPI.StartTask(task, () => ConfirmTrialEventStage(holeInfo), true);
		}
	}
}
