using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>リプレイバトル報酬情報</summary>
	[System.Serializable]
	public class ReplayBattleRewardInfo
	{
		/// <summary>The rank points the battle won (or lost, below 0).</summary>
		public int RankPoints { get; set; }
		/// <summary>Whether the battle took the character up a class.</summary>
		public bool IsPromoted { get; set; }
		public List<int> UnlockedHoleIds { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static ReplayBattleRewardInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new ReplayBattleRewardInfo();
			JsonData v;
			if (jsonData.TryGetValue("rankPoints", out v)) instance.RankPoints = (int)v;
			if (jsonData.TryGetValue("isPromoted", out v)) instance.IsPromoted = (bool)v;
			instance.UnlockedHoleIds = new List<int>();
			if (jsonData.TryGetValue("unlockedHoleIds", out v)) for (var i = 0; i < v.Count; i++) instance.UnlockedHoleIds.Add((int)v[i]);
			return instance;
		}
	}
}
