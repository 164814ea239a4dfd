/*
 * Holds the player's balances and progress as read from the server's JSON, and applies locally the
 * changes that a gacha draw and a finished hole make to them. Create fills only the keys it finds,
 * so a missing or null key leaves its field at 0. UseGachaPoints and FinishHole then adjust those
 * fields in place, without a new fetch.
 */
using LitJson;
using UnityEngine;

namespace Solleren.Eagle.Network
{
	/// <summary>ユーザー情報</summary>
	[System.Serializable]
	public class UserInfo
	{
		public int Id { get; set; }
		public int SelectedCharacterId { get; set; }
		public int TutorialStep { get; set; }
		public int Gold { get; set; }
		public int Cp { get; set; }
		public int GachaPoints { get; set; }
		public int RaidGachaTickets { get; set; }
		public int BoxGachaTickets { get; set; }
		public int Ep { get; set; }
		public int RareEp { get; set; }
		public int NightmareKey { get; set; }

		/// <summary>The device's model and system, sent with each login.</summary>
		public static string DeviceInfo
		{
			get { return SystemInfo.deviceModel + " / " + SystemInfo.operatingSystem; }
		}

		/// <summary>JSONデータからの作成</summary>
		public static UserInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var instance = new UserInfo();
			JsonData v;
			if (jsonData.TryGetValue("id", out v)) instance.Id = (int)v;
			if (jsonData.TryGetValue("selectedCharacterId", out v)) instance.SelectedCharacterId = (int)v;
			if (jsonData.TryGetValue("tutorialStep", out v)) instance.TutorialStep = (int)v;
			if (jsonData.TryGetValue("gold", out v)) instance.Gold = (int)v;
			if (jsonData.TryGetValue("cp", out v)) instance.Cp = (int)v;
			if (jsonData.TryGetValue("gachaPoints", out v)) instance.GachaPoints = (int)v;
			if (jsonData.TryGetValue("raidGachaTickets", out v)) instance.RaidGachaTickets = (int)v;
			if (jsonData.TryGetValue("boxGachaTickets", out v)) instance.BoxGachaTickets = (int)v;
			if (jsonData.TryGetValue("ep", out v)) instance.Ep = (int)v;
			if (jsonData.TryGetValue("rareEp", out v)) instance.RareEp = (int)v;
			if (jsonData.TryGetValue("nightmareKey", out v)) instance.NightmareKey = (int)v;
			return instance;
		}

		/// <summary>
		/// Takes what a draw cost once the server has answered: gacha points for each item drawn,
		/// else the draw's price in its currency.
		/// </summary>
		public void UseGachaPoints(GACHA_DRAW_TYPE_DATA drawType, int drawCount)
		{
			switch (drawType.cost_type)
			{
			// Free draws cost gacha points for each item drawn: a cost_value of 200 with a
			// drawCount of 10 takes 2000 points.
			case GACHA_COST_TYPE.FREE: GachaPoints -= drawType.cost_value * drawCount; break;
			// The other currencies take cost_value once, whatever drawCount is. A cost type not
			// listed here changes nothing.
			case GACHA_COST_TYPE.CP: Cp -= drawType.cost_value; break;
			case GACHA_COST_TYPE.TICKET: RaidGachaTickets -= drawType.cost_value; break;
			case GACHA_COST_TYPE.BOX_TICKET: BoxGachaTickets -= drawType.cost_value; break;
			}
		}

		/// <summary>Takes the gold and gacha points that a finished hole gave.</summary>
		public void FinishHole(FinishHoleResponse response)
		{
			// The rewards are added onto the current balances rather than replacing them, so each
			// response must be applied only once.
			Gold += response.RewardGold;
			GachaPoints += response.RewardGachaPoints;
		}
	}
}
