// Stands in for the game server's database: each user's flags.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>Each user's flags by user id, as a list of {key, value}.</summary>
		public Dictionary<int, JsonData> UserFlags { get; } = new Dictionary<int, JsonData>();
	}
}
