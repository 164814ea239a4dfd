// Stands in for the game server's teams: teams, join requests and chat messages, in memory.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	/// <summary>
	/// A character's team is its "guildId" and "guildMembershipType"; its team event PP is its
	/// "teamEventPp" and a team's TEP its "teamEventTep".
	/// </summary>
	public partial class State
	{
		/// <summary>The teams, in the shape GuildInfo reads.</summary>
		public List<JsonData> Guilds { get; } = new List<JsonData>();

		/// <summary>The chat messages: id, guildId, characterId, message, alert, createdAt.</summary>
		public List<JsonData> GuildMessages { get; } = new List<JsonData>();

		/// <summary>The seed's teams, requests and messages; the teams' members join the characters.</summary>
		void LoadTeams()
		{
			var teams = Seed["teams"];
			Guilds.AddRange(Records(teams["guilds"]));
			GuildRequests.AddRange(Records(teams["requests"]));
			GuildMessages.AddRange(Records(teams["messages"]));
			Characters.AddRange(Records(teams["characters"]));
		}

		static List<JsonData> Records(JsonData array)
		{
			var records = new List<JsonData>();
			for (int i = 0; i < array.Count; i++) records.Add(JsonMapper.ToObject(array[i].ToJson()));
			return records;
		}

		/// <summary>The character's team id, or null.</summary>
		public static int? GuildOf(JsonData character)
		{
			return character.ContainsKey("guildId") && character["guildId"] != null ? (int?)(int)character["guildId"] : null;
		}
	}
}
