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
		List<JsonData> guilds, guildMessages;

		/// <summary>The teams, in the shape GuildInfo reads.</summary>
		public List<JsonData> Guilds { get { LoadTeams(); return guilds; } }

		/// <summary>The chat messages: id, guildId, characterId, message, alert, createdAt.</summary>
		public List<JsonData> GuildMessages { get { LoadTeams(); return guildMessages; } }

		/// <summary>
		/// The seed's teams, requests and messages, once, when the teams are first asked for; the
		/// teams' members join the characters then.
		/// </summary>
		public void LoadTeams()
		{
			if (guilds != null) return;
			var teams = Seed["teams"];
			guilds = Records(teams["guilds"]);
			guildMessages = Records(teams["messages"]);
			GuildRequests.AddRange(Records(teams["requests"]));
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
