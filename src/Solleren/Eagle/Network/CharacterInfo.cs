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
			return instance;
		}

		public static List<CharacterInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<CharacterInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}

		public int Stamina { get; set; }

		/// <summary>The stamina as the server last gave it.</summary>
		public int ExpectedStamina
		{
			get { return Stamina; }
		}

		public bool IsStaminaMax()
		{
			return ExpectedStamina >= MaxStamina;
		}
	}
}
