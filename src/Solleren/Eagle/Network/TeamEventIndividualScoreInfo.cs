/*
 * Reads a player's team event score from the server's JSON; TeamEventHUD.ShareScores registers it
 * under SharedObjectKey, so that a hole's result can compare against it.
 */
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>チームイベント個人スコア情報</summary>
	[System.Serializable]
	public class TeamEventIndividualScoreInfo
	{
		/// <summary>The key under which the last fetched score is shared.</summary>
		public static readonly string SharedObjectKey = "TeamEventIndividualScoreInfo";

		public int TotalPp { get; set; }

		/// <summary>JSONデータからの作成</summary>
		public static TeamEventIndividualScoreInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new TeamEventIndividualScoreInfo();
			JsonData v;
			// A missing or null "totalPp" leaves TotalPp at 0.
			if (jsonData.TryGetValue("totalPp", out v)) instance.TotalPp = (int)v;
			return instance;
		}
	}
}
