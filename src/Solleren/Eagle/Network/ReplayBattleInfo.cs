using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>リプレイバトル情報</summary>
	[System.Serializable]
	public class ReplayBattleInfo
	{
		/// <summary>JSONデータからの作成</summary>
		public static ReplayBattleInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new ReplayBattleInfo();
		}

		public static List<ReplayBattleInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<ReplayBattleInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
