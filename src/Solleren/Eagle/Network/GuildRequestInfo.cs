/*
 * Holds one request to join a guild: its id and the applying character, whose JSON is handed to
 * CharacterInfo.Create. Missing keys leave 0 or null, and CreateList maps an array through Create.
 */
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>ギルド申請情報</summary>
	[System.Serializable]
	public class GuildRequestInfo
	{
		public int Id { get; set; }
		public CharacterInfo CharacterInfo { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static GuildRequestInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new GuildRequestInfo();
			JsonData v;
			if (jsonData.TryGetValue("id", out v)) instance.Id = (int)v;
			if (jsonData.TryGetValue("characterInfo", out v)) instance.CharacterInfo = CharacterInfo.Create(v);
			return instance;
		}

		public static List<GuildRequestInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<GuildRequestInfo>();
			// A null input gives null, not an empty list.
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
