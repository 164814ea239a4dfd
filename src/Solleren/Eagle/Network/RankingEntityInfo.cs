/*
 * Holds one ranking row: rank, the ranked entity's id and name, and one value. Create copies the
 * keys present, and CreateList maps a JSON array in order.
 */
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>ランキング情報</summary>
	[System.Serializable]
	public class RankingEntityInfo
	{
		public int Rank { get; set; }
		public int EntityId { get; set; }
		public string Name { get; set; }
		public int Value1 { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static RankingEntityInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new RankingEntityInfo();
			JsonData v;
			// LitJson's int cast throws InvalidCastException when the value is not a JSON integer,
			// so a rank sent as text fails the whole Create.
			if (jsonData.TryGetValue("rank", out v)) instance.Rank = (int)v;
			if (jsonData.TryGetValue("entityId", out v)) instance.EntityId = (int)v;
			if (jsonData.TryGetValue("name", out v)) instance.Name = (string)v;
			if (jsonData.TryGetValue("value1", out v)) instance.Value1 = (int)v;
			return instance;
		}

		public static List<RankingEntityInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<RankingEntityInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
