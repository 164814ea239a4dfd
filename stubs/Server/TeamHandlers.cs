// Stands in for the game server's teams: browsing, joining and requests, management, chat and the team event's scores.
using System;
using System.Linq;
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		const int Master = 1, SubMaster = 2, General = 3;

		JsonData Target(Call call)
		{
			return State.Find(State.Characters, "id", (int)call.Args["targetCharacterId"]);
		}

		JsonData Guild(int id)
		{
			return State.Find(State.Guilds, "id", id);
		}


		static JsonData Reply(string key, JsonData value)
		{
			var reply = Obj();
			reply[key] = value;
			return reply;
		}

		/// <summary>The character joins the team in the role; its pending requests go.</summary>
		void Join(JsonData character, int guildId, int membershipType)
		{
			character["guildId"] = guildId;
			character["guildMembershipType"] = membershipType;
			State.GuildRequests.RemoveAll(r => (int)r["characterId"] == (int)character["id"]);
		}

		/// <summary>Only the team's master may change it.</summary>
		static void CheckMaster(JsonData character, int guildId)
		{
			if (State.GuildOf(character) != guildId || (int)character["guildMembershipType"] != Master)
			{
				throw new RpcError("GUILD", 10, "チームマスターではありません");
			}
		}

		JsonData RequestInfo(JsonData request)
		{
			var info = Obj();
			info["id"] = request["id"];
			info["characterInfo"] = State.Find(State.Characters, "id", (int)request["characterId"]);
			return info;
		}

		JsonData MessageInfo(JsonData message)
		{
			var info = Obj();
			foreach (var key in new[] { "id", "message", "alert", "createdAt" }) info[key] = message[key];
			info["characterInfo"] = State.Find(State.Characters, "id", (int)message["characterId"]);
			return info;
		}

		[Route("/guilds/recommended")]
		JsonData RecommendedGuilds(Call call)
		{
			var character = Character(call);
			var request = State.GuildRequests.Find(r => (int)r["characterId"] == (int)character["id"]);
			var reply = Reply("guilds", Array(State.Guilds.Where(g => (bool)g["recommended"] && (int)g["id"] != State.GuildOf(character))));
			reply["sendingRequestGuild"] = request == null ? null : Guild((int)request["guildId"]);
			reply["sendingRequestId"] = request == null ? null : request["id"];
			return reply;
		}

		/// <summary>The teams whose name holds the keyword; a blank keyword finds none.</summary>
		[Route("/guilds/search")]
		JsonData SearchGuild(Call call)
		{
			string keyword = ((string)call.Args["keyword"]).Trim();
			return Reply("guilds", Array(State.Guilds.Where(g => keyword != "" && ((string)g["name"]).Contains(keyword, StringComparison.OrdinalIgnoreCase))));
		}

		/// <summary>Only a team that takes members at once can be joined without a request.</summary>
		[Route("/guilds/join")]
		JsonData JoinGuild(Call call)
		{
			var guild = Guild((int)call.Args["guildId"]);
			if (!(bool)guild["autoApprove"]) throw new RpcError("GUILD", 11, "このチームには申請が必要です");
			Join(Character(call), (int)guild["id"], General);
			return Reply("isSuccess", true);
		}

		/// <summary>A character has one pending request: a new one replaces the old.</summary>
		[Route("/guilds/requests/apply")]
		JsonData CreateGuildRequestApply(Call call)
		{
			int characterId = (int)call.Args["characterId"];
			State.GuildRequests.RemoveAll(r => (int)r["characterId"] == characterId);
			var request = Obj();
			request["id"] = State.NextId();
			request["guildId"] = call.Args["guildId"];
			request["characterId"] = characterId;
			State.GuildRequests.Add(request);
			return Reply("success", true);
		}

		[Route("/guilds/requests/cancel")]
		JsonData CancelGuildRequest(Call call)
		{
			State.GuildRequests.RemoveAll(r => (int)r["id"] == (int)call.Args["guildRequestId"] && (int)r["characterId"] == (int)call.Args["characterId"]);
			return Reply("success", true);
		}

		[Route("/guilds/requests/approve")]
		JsonData ApproveGuildRequest(Call call)
		{
			var request = State.Find(State.GuildRequests, "id", (int)call.Args["guildRequestId"]);
			Join(State.Find(State.Characters, "id", (int)request["characterId"]), (int)request["guildId"], General);
			return Reply("success", true);
		}

		[Route("/guilds/requests/reject")]
		JsonData RejectGuildRequest(Call call)
		{
			State.GuildRequests.RemoveAll(r => (int)r["id"] == (int)call.Args["guildRequestId"]);
			return Reply("success", true);
		}

		/// <summary>The creator becomes the new team's master.</summary>
		[Route("/guilds/create")]
		JsonData CreateGuild(Call call)
		{
			var guild = Obj();
			guild["id"] = State.NextId();
			foreach (var key in new[] { "name", "comment", "recommended", "autoApprove" }) guild[key] = call.Args[key];
			guild["teamEventTep"] = 0;
			State.Guilds.Add(guild);
			Join(Character(call), (int)guild["id"], Master);
			return Reply("guildInfo", guild);
		}

		[Route("/guilds/info")]
		JsonData GetGuildInfo(Call call)
		{
			return Reply("guildInfo", Guild((int)call.Args["guildId"]));
		}

		[Route("/guilds/edit")]
		JsonData EditGuild(Call call)
		{
			var guild = Guild((int)call.Args["guildId"]);
			CheckMaster(Character(call), (int)guild["id"]);
			foreach (var key in new[] { "name", "comment", "recommended", "autoApprove" }) guild[key] = call.Args[key];
			return Reply("guildInfo", guild);
		}

		[Route("/guilds/members/kick")]
		JsonData KickMember(Call call)
		{
			CheckMaster(Character(call), (int)call.Args["guildId"]);
			var target = Target(call);
			target["guildId"] = null;
			target["guildMembershipType"] = 0;
			return Reply("success", true);
		}

		/// <summary>Making another member master hands the role over: the old master becomes a general member.</summary>
		[Route("/guilds/members/change_type")]
		JsonData ChangeMembershipType(Call call)
		{
			var character = Character(call);
			CheckMaster(character, (int)call.Args["guildId"]);
			int type = (int)call.Args["membershipType"];
			Target(call)["guildMembershipType"] = type;
			if (type == Master) character["guildMembershipType"] = General;
			return Reply("success", true);
		}

		/// <summary>The messages of the character's team, newest first, on one page.</summary>
		[Route("/guilds/messages")]
		JsonData ListOwnGuildMessages(Call call)
		{
			var guildId = State.GuildOf(Character(call));
			var reply = Reply("guildMessages", Array(State.GuildMessages.Where(m => (int)m["guildId"] == guildId).Reverse().Select(MessageInfo)));
			reply["guildId"] = guildId;
			reply["pages"] = 1;
			return reply;
		}

		[Route("/guilds/messages/create")]
		JsonData CreateGuildMessage(Call call)
		{
			var message = Obj();
			message["id"] = State.NextId();
			message["guildId"] = call.Args["guildId"];
			message["characterId"] = call.Args["characterId"];
			message["message"] = call.Args["message"];
			message["alert"] = false;
			message["createdAt"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			State.GuildMessages.Add(message);
			return Reply("guildMessageInfo", MessageInfo(message));
		}

		[Route("/guilds/messages/last")]
		JsonData LastOwnGuildMessage(Call call)
		{
			var guildId = State.GuildOf(Character(call));
			var last = State.GuildMessages.LastOrDefault(m => (int)m["guildId"] == guildId);
			var reply = Reply("guildId", guildId);
			reply["lastMessageTime"] = last == null ? null : last["createdAt"];
			reply["lastMessage"] = last == null ? null : MessageInfo(last);
			return reply;
		}

		/// <summary>
		/// The player's PP; the team's TEP, its members' PP and how many of them scored, until the end
		/// of the hour; the team's place among the teams by TEP (0 before it scores).
		/// </summary>
		[Route("/team_events/info")]
		JsonData GetTeamEventInfo(Call call)
		{
			var character = Character(call);
			var guild = Guild(State.GuildOf(character) ?? 0);
			var members = State.Characters.Where(c => guild != null && State.GuildOf(c) == (int)guild["id"]).Select(c => Points(c, "teamEventPp")).ToArray();
			var individual = Obj();
			individual["totalPp"] = Points(character, "teamEventPp");
			var now = DateTime.Now;
			var team = Obj();
			team["totalTep"] = Points(guild, "teamEventTep");
			team["sectionPp"] = members.Sum();
			team["sectionPlayer"] = members.Count(pp => pp > 0);
			team["comboEndAt"] = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(1).ToString("yyyy-MM-dd HH:mm:ss");
			var rank = Obj();
			int tep = Points(guild, "teamEventTep");
			rank["rank"] = tep == 0 ? 0 : 1 + State.Guilds.Count(g => Points(g, "teamEventTep") > tep);
			rank["entityId"] = guild == null ? 0 : guild["id"];
			rank["name"] = guild == null ? "" : guild["name"];
			rank["value1"] = tep;
			var reply = Reply("individualScore", individual);
			reply["teamScore"] = team;
			reply["teamRank"] = rank;
			return reply;
		}

		static int Points(JsonData record, string key)
		{
			return record != null && record.ContainsKey(key) ? (int)record[key] : 0;
		}
	}
}
