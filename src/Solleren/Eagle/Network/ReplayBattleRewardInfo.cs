using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>リプレイバトル報酬情報</summary>
	[System.Serializable]
	public class ReplayBattleRewardInfo
	{
		/// <summary>JSONデータからの作成</summary>
		public static ReplayBattleRewardInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			return new ReplayBattleRewardInfo();
		}

		public static List<ReplayBattleRewardInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<ReplayBattleRewardInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
