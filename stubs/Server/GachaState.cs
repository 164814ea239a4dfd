// Stands in for the game server's records of the box gachas and the gacha draws.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>The item codes left in a character's box gacha, by "characterId/gachaCode".</summary>
		public Dictionary<string, List<int>> BoxGachas { get; } = new Dictionary<string, List<int>>();

		/// <summary>One record an item drawn, oldest first.</summary>
		public List<JsonData> GachaLogs { get; } = new List<JsonData>();
	}
}
