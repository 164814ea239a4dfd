// Stands in for the game server's records of used codes and of the clients' error reports.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>"characterId/kind/code" for each code used.</summary>
		public HashSet<string> UsedCodes { get; } = new HashSet<string>();

		/// <summary>The reports' arguments, as the client sent them.</summary>
		public List<JsonData> ErrorReports { get; } = new List<JsonData>();

		/// <summary>For tests: paths whose requests get no answer until the server stops.</summary>
		public HashSet<string> HeldPaths { get; } = new HashSet<string>();
	}
}
