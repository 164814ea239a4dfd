// Stands in for the game server's event rankings: the player's and its team's scores, and the rank among all players.
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		const int RankingsPerPage = 10;
		const int EventPointsRanking = 7;
		const int CurrentEventsTerm = 2;

		static int GuildId(JsonData character)
		{
			return character.ContainsKey("guildId") && character["guildId"] != null ? (int)character["guildId"] : 0;
		}

		JsonData EventScore(int pointType, int characterId, int value)
		{
			var row = Obj();
			row["pointType"] = pointType;
			row["characterId"] = characterId;
			row["name"] = characterId == 0 ? "" : State.Find(State.Characters, "id", characterId)["name"];
			row["value"] = value;
			return row;
		}

		/// <summary>
		/// The character's own records in the event, and the point type's scores of its team (of the
		/// character alone without a team) with their total, which the list also carries as a row of
		/// character 0.
		/// </summary>
		[Route("/rankings/tournament")]
		JsonData ListTournamentRankings(Call call)
		{
			var me = Character(call);
			int myId = (int)me["id"], guildId = GuildId(me), pointType = (int)call.Args["pointType"];
			var scores = State.EventScores.FindAll(s => (int)s["eventCode"] == (int)call.Args["eventCode"]);
			var team = scores.FindAll(s => (int)s["pointType"] == pointType && ((int)s["characterId"] == myId
				|| guildId != 0 && GuildId(State.Find(State.Characters, "id", (int)s["characterId"])) == guildId));
			int points = team.Sum(s => (int)s["value"]);
			var rankings = team.ConvertAll(s => EventScore(pointType, (int)s["characterId"], (int)s["value"]));
			rankings.Add(EventScore(pointType, 0, points));
			var reply = Obj();
			reply["pointType"] = pointType;
			reply["points"] = points;
			reply["myRecords"] = Array(scores.FindAll(s => (int)s["characterId"] == myId).ConvertAll(s => EventScore((int)s["pointType"], myId, (int)s["value"])));
			reply["rankings"] = Array(rankings);
			return reply;
		}

		/// <summary>
		/// The ranking of a type over a term: the stand-in keeps the one that the event top asks for,
		/// the event points (type 7) of the events shown now (term 2), and has no records of any
		/// other. The characters are ranked by their total, equal totals sharing a rank: a page (from 0)
		/// of ten, and the asking character's entry, null without a score.
		/// </summary>
		[Route("/rankings/list")]
		JsonData ListRanking(Call call)
		{
			bool kept = (int)call.Args["rankingType"] == EventPointsRanking && (int)call.Args["term"] == CurrentEventsTerm;
			var held = kept ? State.CurrentEventCodes() : new List<int>();
			var totals = State.EventScores.Where(s => held.Contains((int)s["eventCode"]))
				.GroupBy(s => (int)s["characterId"])
				.Select(g => new KeyValuePair<int, int>(g.Key, g.Sum(s => (int)s["value"])))
				.OrderByDescending(t => t.Value).ToList();
			var entries = totals.ConvertAll(t =>
			{
				var entry = Obj();
				entry["rank"] = 1 + totals.Count(other => other.Value > t.Value);
				entry["entityId"] = t.Key;
				entry["name"] = State.Find(State.Characters, "id", t.Key)["name"];
				entry["value1"] = t.Value;
				return entry;
			});
			var reply = Obj();
			reply["myRank"] = entries.Find(e => (int)e["entityId"] == (int)call.Args["characterId"]);
			reply["rankings"] = Array(entries.Skip((int)call.Args["page"] * RankingsPerPage).Take(RankingsPerPage));
			reply["maxRank"] = entries.Count;
			return reply;
		}
	}
}
