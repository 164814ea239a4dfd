using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>プレゼントBOXに追加されたアイテム情報</summary>
	[System.Serializable]
	public class ItemInfo
	{
		/// <summary>JSONデータからの作成</summary>
		public static ItemInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new ItemInfo();
		}

		public static List<ItemInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<ItemInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
