using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>リプレイバトルランキングログ情報</summary>
	[System.Serializable]
	public class ReplayBattleRankLogInfo
	{
		/// <summary>JSONデータからの作成</summary>
		public static ReplayBattleRankLogInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new ReplayBattleRankLogInfo();
		}

		public static List<ReplayBattleRankLogInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<ReplayBattleRankLogInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
