// Stands in for the game server's database: the home screen's records (unlocked holes, presents, team requests, login bonus days).
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>Unlocked holes: characterId, masterHoleCode, strokeRecord, playPointsRecord.</summary>
		public List<JsonData> UnlockedHoles { get; } = new List<JsonData>();

		/// <summary>Presents waiting in a character's box: id, characterId, masterItemCode, amount.</summary>
		public List<JsonData> Presents { get; } = new List<JsonData>();

		/// <summary>Requests to join a team: id, guildId, characterId.</summary>
		public List<JsonData> GuildRequests { get; } = new List<JsonData>();

		/// <summary>Per character: the day of its last login bonus ("yyyy-MM-dd") and its login days.</summary>
		public Dictionary<int, KeyValuePair<string, int>> LoginBonusDays { get; } = new Dictionary<int, KeyValuePair<string, int>>();

		/// <summary>The rows of a master table from the seed's bundles.</summary>
		public JsonData MasterRows(string table)
		{
			return Bundles["MasterData/" + table]["mainAsset"]["fields"]["rows"];
		}

		/// <summary>Whether now is within a master row's period, from its start_at to its end_at.</summary>
		public static bool IsHeldNow(JsonData row)
		{
			var now = System.DateTime.Now;
			return System.DateTime.Parse((string)row["start_at"]) <= now && now < System.DateTime.Parse((string)row["end_at"]);
		}

		/// <summary>Puts a reward row's item (master_item_code, amount) in the character's present box.</summary>
		public JsonData GivePresent(int characterId, JsonData reward)
		{
			var present = StandInServer.Obj();
			present["id"] = NextId();
			present["characterId"] = characterId;
			present["masterItemCode"] = reward["master_item_code"];
			present["amount"] = reward["amount"];
			Presents.Add(present);
			return present;
		}
	}
}
