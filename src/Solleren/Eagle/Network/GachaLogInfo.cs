/*
 * Records one past gacha draw: when it happened, as the server's string, plus the draw type code
 * and the item code. Create copies whichever keys are present, and CreateList maps a JSON array
 * through Create.
 */
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>ガチャログ情報</summary>
	[System.Serializable]
	public class GachaLogInfo
	{
		public string CreatedAt { get; set; }
		public int MasterGachaDrawTypeCode { get; set; }
		public int MasterItemCode { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static GachaLogInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new GachaLogInfo();
			JsonData v;
			// CreatedAt stays the raw string, and nothing here parses it.
			if (jsonData.TryGetValue("createdAt", out v)) instance.CreatedAt = (string)v;
			if (jsonData.TryGetValue("masterGachaDrawTypeCode", out v)) instance.MasterGachaDrawTypeCode = (int)v;
			if (jsonData.TryGetValue("masterItemCode", out v)) instance.MasterItemCode = (int)v;
			return instance;
		}

		public static List<GachaLogInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<GachaLogInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
