/*
 * Create returns null for null JSON and otherwise a new instance holding nothing. CreateList gives
 * one such entry per array element, or null for null input.
 */
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>プレゼントアイテム情報</summary>
	[System.Serializable]
	public class PresentItemInfo
	{
		/// <summary>JSONデータからの作成</summary>
		public static PresentItemInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new PresentItemInfo();
		}

		public static List<PresentItemInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<PresentItemInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
