/*
 * Holds one guild chat message with its author, parsed from server JSON by Create, with CreateList
 * for an array. DateStr turns the stored timestamp string into a day label.
 */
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
		public string CreatedAt { get; set; }

		/// <summary>The day the message was sent, as the chat's day separators show it.</summary>
		public string DateStr()
		{
			// DateTime.Parse follows the current culture and throws on a null or unreadable
			// CreatedAt. In a custom format the slashes become the culture's date separator, so
			// the label is not always slash-separated.
			return System.DateTime.Parse(CreatedAt).ToString("yyyy/MM/dd");
		}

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
			if (jsonData.TryGetValue("createdAt", out v)) instance.CreatedAt = (string)v;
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
