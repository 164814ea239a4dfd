/*
 * Holds a team's score in a team event as sent by the server. Create copies whichever of the four
 * keys are present, leaving the others 0 or null, and returns null for null JSON.
 */
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>チームイベントチームスコア情報</summary>
	[System.Serializable]
	public class TeamEventTeamScoreInfo
	{
		/// <summary>The keys under which the last fetched score and the time of the fetch are shared.</summary>
		public static readonly string SharedObjectKey = "TeamEventTeamScoreInfo";
		public static readonly string SharedObjectTimeKey = "TeamEventTeamScoreInfoTime";

		public int TotalTep { get; set; }
		/// <summary>
		/// ComboEndAt is kept as the server's string and is not parsed here.
		/// </summary>
		public string ComboEndAt { get; set; }
		public int SectionPp { get; set; }
		public int SectionPlayer { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static TeamEventTeamScoreInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new TeamEventTeamScoreInfo();
			JsonData v;
			if (jsonData.TryGetValue("totalTep", out v)) instance.TotalTep = (int)v;
			if (jsonData.TryGetValue("comboEndAt", out v)) instance.ComboEndAt = (string)v;
			if (jsonData.TryGetValue("sectionPp", out v)) instance.SectionPp = (int)v;
			if (jsonData.TryGetValue("sectionPlayer", out v)) instance.SectionPlayer = (int)v;
			return instance;
		}
	}
}
