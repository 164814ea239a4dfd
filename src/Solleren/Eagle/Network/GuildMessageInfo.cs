using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>ギルド発言情報</summary>
	[System.Serializable]
	public class GuildMessageInfo
	{
		public int Id { get; set; }
		public CharacterInfo CharacterInfo { get; set; }
		public string Message { get; set; }
		public bool Alert { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static GuildMessageInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new GuildMessageInfo();
			JsonData v;
			if (jsonData.TryGetValue("id", out v)) instance.Id = (int)v;
			if (jsonData.TryGetValue("characterInfo", out v)) instance.CharacterInfo = CharacterInfo.Create(v);
			if (jsonData.TryGetValue("message", out v)) instance.Message = (string)v;
			if (jsonData.TryGetValue("alert", out v)) instance.Alert = (bool)v;
			return instance;
		}

		public static List<GuildMessageInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<GuildMessageInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
