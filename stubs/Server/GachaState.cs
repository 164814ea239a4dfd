// Stands in for the game server's records of the characters' items, box gachas and gacha draws.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>The characters' items, in the shape the API sends them, with their "characterId".</summary>
		public List<JsonData> CharacterItems { get; } = new List<JsonData>();

		/// <summary>The item codes left in a character's box gacha, by "characterId/gachaCode".</summary>
		public Dictionary<string, List<int>> BoxGachas { get; } = new Dictionary<string, List<int>>();

		/// <summary>One record an item drawn, oldest first.</summary>
		public List<JsonData> GachaLogs { get; } = new List<JsonData>();

		/// <summary>A row of a master table in the seed's bundles, or null.</summary>
		public JsonData MasterRow(string table, int code)
		{
			var rows = Bundles["MasterData/" + table]["mainAsset"]["fields"]["rows"];
			for (int i = 0; i < rows.Count; i++)
			{
				if ((int)rows[i]["code"] == code) return rows[i];
			}
			return null;
		}
	}
}
