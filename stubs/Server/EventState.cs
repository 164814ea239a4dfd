// Stands in for the game server's database: the event held now and its scores.
using System;
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		const string EventTime = "yyyy/MM/dd HH:mm:ss";

		/// <summary>Event scores: eventCode, pointType, characterId, value.</summary>
		public List<JsonData> EventScores { get; } = new List<JsonData>();

		/// <summary>Holds the seed's event now: started a day ago, it ends in six days; answers its row.</summary>
		public JsonData HoldEvent()
		{
			var row = JsonMapper.ToObject(Seed["event"].ToJson());
			var now = DateTime.Now;
			row["announce_at"] = now.AddDays(-2).ToString(EventTime);
			row["start_at"] = now.AddDays(-1).ToString(EventTime);
			row["end_at"] = now.AddDays(6).ToString(EventTime);
			row["expire_at"] = now.AddDays(7).ToString(EventTime);
			MasterRows("EventTable").Add(row);
			return row;
		}

		public void AddEventScore(int eventCode, int pointType, int characterId, int value)
		{
			var score = new JsonData();
			score["eventCode"] = eventCode;
			score["pointType"] = pointType;
			score["characterId"] = characterId;
			score["value"] = value;
			EventScores.Add(score);
		}

		/// <summary>The codes of the events shown now, from their announcement to their expiry.</summary>
		public List<int> CurrentEventCodes()
		{
			var codes = new List<int>();
			var now = DateTime.Now;
			foreach (JsonData row in MasterRows("EventTable"))
			{
				if (DateTime.Parse((string)row["announce_at"]) <= now && now < DateTime.Parse((string)row["expire_at"])) codes.Add((int)row["code"]);
			}
			return codes;
		}
	}
}
