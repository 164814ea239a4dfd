// Stands in for the game server's records of the shops: the store receipts consumed and the trades.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>The order ids of the store receipts already consumed.</summary>
		public HashSet<string> ConsumedReceipts { get; } = new HashSet<string>();

		/// <summary>One record a trade: "characterId" and "lineupCode".</summary>
		public List<JsonData> TradeLogs { get; } = new List<JsonData>();
	}
}
