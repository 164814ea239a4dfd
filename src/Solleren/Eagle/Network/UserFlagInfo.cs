/*
 * Holds one user flag, known only by its key string. Create reads that key if present, and
 * otherwise Key stays null. CreateList maps a JSON array through Create, or gives null for null
 * input.
 */
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>ユーザーフラグ情報</summary>
	[System.Serializable]
	public class UserFlagInfo
	{
		public string Key { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static UserFlagInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new UserFlagInfo();
			JsonData v;
			if (jsonData.TryGetValue("key", out v)) instance.Key = (string)v;
			return instance;
		}

		public static List<UserFlagInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<UserFlagInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
