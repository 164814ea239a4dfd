using System.Collections.Generic;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>チームイベントチームスコア情報</summary>
	[System.Serializable]
	public class TeamEventTeamScoreInfo
	{
		public int TotalTep { get; set; }
		public int TotalPp { get; set; }
		public string ComboEndAt { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static TeamEventTeamScoreInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new TeamEventTeamScoreInfo();
			JsonData v;
			if (jsonData.TryGetValue("totalTep", out v)) instance.TotalTep = (int)v;
			if (jsonData.TryGetValue("totalPp", out v)) instance.TotalPp = (int)v;
			if (jsonData.TryGetValue("comboEndAt", out v)) instance.ComboEndAt = (string)v;
			return instance;
		}

		public static List<TeamEventTeamScoreInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<TeamEventTeamScoreInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
	}
}
