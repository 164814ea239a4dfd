/*
 * Creates instances that carry no data: null JSON gives null, and any other value a new empty
 * MedalBonus. CreateList makes one per array element.
 */
using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>ボックスガチャメダルの内訳</summary>
	[System.Serializable]
	public class MedalBonus
	{
		/// <summary>JSONデータからの作成</summary>
		public static MedalBonus Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new MedalBonus();
		}

		public static List<MedalBonus> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<MedalBonus>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
