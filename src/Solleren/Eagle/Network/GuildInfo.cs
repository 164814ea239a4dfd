using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>ギルド情報</summary>
	[System.Serializable]
	public class GuildInfo
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Comment { get; set; }
		public bool Recommended { get; set; }
		public bool AutoApprove { get; set; }

		/// <summary>The player's own guild as last fetched.</summary>
		static GuildInfo cache;

		public static void ResetCache()
		{
			cache = null;
		}

		/// <summary>Keeps the info as the player's own guild, so the team screen shows it without a fetch.</summary>
		public static void ForceUpdateGuildInfo(GuildInfo info)
		{
			cache = info;
		}

		/// <summary>The kept info of the guild, or null when the guild kept is another or none.</summary>
		public static GuildInfo GetCachedGuildInfo(int guildId)
		{
			return cache != null && cache.Id == guildId ? cache : null;
		}

		/// <summary>JSONデータからの作成</summary>
		public static GuildInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new GuildInfo();
			JsonData v;
			if (jsonData.TryGetValue("id", out v)) instance.Id = (int)v;
			if (jsonData.TryGetValue("name", out v)) instance.Name = (string)v;
			if (jsonData.TryGetValue("comment", out v)) instance.Comment = (string)v;
			if (jsonData.TryGetValue("recommended", out v)) instance.Recommended = (bool)v;
			if (jsonData.TryGetValue("autoApprove", out v)) instance.AutoApprove = (bool)v;
			return instance;
		}

		public static List<GuildInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<GuildInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
