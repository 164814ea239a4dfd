// Stands in for the game server's home screen calls: unlocked holes, presents, team members and requests, equipment, the login bonus and the retirement of replay battles.
using System;
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		const int PresentsPerPage = 10;
		const int LoginBonusCycle = 14;

		static JsonData Array(IEnumerable<JsonData> records)
		{
			var array = new JsonData();
			array.SetJsonType(JsonType.Array);
			foreach (var record in records) array.Add(record);
			return array;
		}

		JsonData Character(Call call)
		{
			return State.Find(State.Characters, "id", (int)call.Args["characterId"]);
		}

		[Route("/holes/unlocked")]
		JsonData UnlockedHoleList(Call call)
		{
			var reply = Obj();
			reply["unlockedHoles"] = Array(State.UnlockedHoles.FindAll(h => (int)h["characterId"] == (int)call.Args["characterId"]));
			return reply;
		}

		/// <summary>The character's presents, a page (from 1) of ten at a time.</summary>
		[Route("/presents/list")]
		JsonData ListPresentItems(Call call)
		{
			var presents = State.Presents.FindAll(p => (int)p["characterId"] == (int)call.Args["characterId"]);
			int page = Math.Max(1, (int)call.Args["page"]);
			var reply = Obj();
			reply["items"] = Array(presents.GetRange(Math.Min(presents.Count, (page - 1) * PresentsPerPage),
				Math.Max(0, Math.Min(PresentsPerPage, presents.Count - (page - 1) * PresentsPerPage))));
			reply["allPresentCount"] = presents.Count;
			reply["pages"] = Math.Max(1, (presents.Count + PresentsPerPage - 1) / PresentsPerPage);
			return reply;
		}

		/// <summary>A reply's character carries the count of the presents in its box.</summary>
		void CountPresents(JsonData reply)
		{
			if (!reply.IsObject || !reply.ContainsKey("characterInfo") || reply["characterInfo"] == null) return;
			var character = reply["characterInfo"];
			character["presentItemCount"] = State.Presents.FindAll(p => (int)p["characterId"] == (int)character["id"]).Count;
		}

		[Route("/guilds/members")]
		JsonData ListGuildMembers(Call call)
		{
			var reply = Obj();
			reply["guildMembers"] = Array(State.Characters.FindAll(c => c["guildId"] != null && (int)c["guildId"] == (int)call.Args["guildId"]));
			reply["specialInvitationsCount"] = 0;
			return reply;
		}

		/// <summary>The requests to join the team, each with the asking character.</summary>
		[Route("/guilds/requests")]
		JsonData ListGuildRequests(Call call)
		{
			var applies = new List<JsonData>();
			foreach (var request in State.GuildRequests.FindAll(r => (int)r["guildId"] == (int)call.Args["guildId"]))
			{
				var apply = Obj();
				apply["id"] = request["id"];
				apply["characterInfo"] = State.Find(State.Characters, "id", (int)request["characterId"]);
				applies.Add(apply);
			}
			var reply = Obj();
			reply["inviteList"] = Array(new JsonData[0]);
			reply["applyList"] = Array(applies);
			return reply;
		}

		[Route("/characters/equipment")]
		JsonData ListCharacterEquipment(Call call)
		{
			var reply = Obj();
			reply["characterEquipmentInfo"] = State.Equipment((int)call.Args["characterId"]);
			return reply;
		}

		/// <summary>
		/// The day's first call counts a login day (1 to 14, then 1 again) and puts that day's reward in
		/// the present box; a later call on the same day answers 0 days.
		/// </summary>
		[Route("/login/bonus")]
		JsonData LoginBonus(Call call)
		{
			int characterId = (int)call.Args["characterId"];
			string today = DateTime.Now.ToString("yyyy-MM-dd");
			KeyValuePair<string, int> last;
			State.LoginBonusDays.TryGetValue(characterId, out last);
			var reply = Obj();
			reply["itemInfo"] = null;
			reply["totalLoginDays"] = 0;
			if (last.Key == today) return reply;
			int days = last.Value % LoginBonusCycle + 1;
			State.LoginBonusDays[characterId] = new KeyValuePair<string, int>(today, days);
			foreach (JsonData row in State.MasterRows("LoginBonusTable"))
			{
				if ((int)row["code"] != days) continue;
				reply["itemInfo"] = State.GivePresent(characterId, row);
			}
			reply["totalLoginDays"] = days;
			return reply;
		}

		/// <summary>
		/// The character's replay battles that were started and not finished are given up: each against
		/// an opponent loses the class's battle points, as a lost battle does. The character comes back
		/// as it is then.
		/// </summary>
		[Route("/replay_battles/retire_all")]
		JsonData RetireAllUnfinishedReplayBattle(Call call)
		{
			var character = Character(call);
			var unfinished = State.ReplayBattles.FindAll(b => (int)b["characterId"] == (int)character["id"] && (bool)b["started"] && !State.IsBattleFinished(b));
			foreach (var battle in unfinished)
			{
				State.ReplayBattles.Remove(battle);
				if (battle["parentBattleId"] != null) AddRankPoints(character, -Stake(character));
			}
			var reply = Obj();
			reply["characterInfo"] = character;
			return reply;
		}
	}
}
