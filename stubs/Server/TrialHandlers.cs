// Stands in for the game server's trial events: the stages' progress, their confirm, start and finish.
using System;
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>The finished trial event stages (CharacterTrialStageLogInfo records), state "Cleared" or "Failed".</summary>
		public List<JsonData> TrialStageLogs { get; } = new List<JsonData>();

		/// <summary>The character's cleared stages of the event, the latest last.</summary>
		public List<JsonData> ClearedTrialStages(int characterId, int trialEventCode)
		{
			var logs = TrialStageLogs.FindAll(log => (int)log["characterId"] == characterId && (int)log["trialEventCode"] == trialEventCode && (string)log["state"] == "Cleared");
			logs.Sort((x, y) => ((int)x["trialEventRound"] * 100 + (int)x["trialEventStageNumber"]).CompareTo((int)y["trialEventRound"] * 100 + (int)y["trialEventStageNumber"]));
			return logs;
		}
	}

	public partial class StandInServer
	{
		[Route("/trial_events/progress")]
		JsonData GetTrialEventProgress(Call call)
		{
			var reply = Obj();
			reply["stages"] = Array(State.ClearedTrialStages((int)call.Args["characterId"], (int)call.Args["trialEventCode"]));
			return reply;
		}

		/// <summary>The team's members, and each member's latest cleared stage.</summary>
		[Route("/trial_events/members_progress")]
		JsonData GetMembersTrialEventProgress(Call call)
		{
			int guildId = (int)call.Args["guildId"];
			var members = State.Characters.FindAll(c => c.ContainsKey("guildId") && c["guildId"] != null && (int)c["guildId"] == guildId);
			var stages = new List<JsonData>();
			foreach (var character in members)
			{
				var cleared = State.ClearedTrialStages((int)character["id"], (int)call.Args["trialEventCode"]);
				if (cleared.Count > 0) stages.Add(cleared[cleared.Count - 1]);
			}
			var reply = Obj();
			reply["members"] = Array(members);
			reply["stages"] = Array(stages);
			return reply;
		}

		[Route("/trial_events/stages/confirm")]
		JsonData ConfirmTrialEventStage(Call call)
		{
			var reply = Obj();
			reply["allowed"] = TrialStageRow(call.Args) != null;
			return reply;
		}

		/// <summary>Spends the stage's stamina and opens its session; short stamina is an error.</summary>
		[Route("/trial_events/stages/start")]
		JsonData StartTrialEventStage(Call call)
		{
			var row = TrialStageRow(call.Args);
			var character = State.Find(State.Characters, "id", (int)call.Args["characterId"]);
			State.SpendStamina(character, (int)row["stamina_cost"]);
			return AllowedStageSession(call);
		}

		/// <summary>Opens a stage's session for the call's arguments and allows the stage.</summary>
		JsonData AllowedStageSession(Call call)
		{
			string sessionKey = Guid.NewGuid().ToString("N");
			State.HoleSessions[sessionKey] = call.Args;
			var reply = Obj();
			reply["allowed"] = true;
			reply["sessionKey"] = sessionKey;
			return reply;
		}

		/// <summary>
		/// Ends the session: logs the stage as cleared or failed; a cleared stage gives its tees; the
		/// seed's gold and experience either way.
		/// </summary>
		[Route("/trial_events/stages/finish")]
		JsonData FinishTrialEventStage(Call call)
		{
			JsonData session;
			string sessionKey = (string)call.Args["sessionKey"];
			if (sessionKey == null || !State.HoleSessions.TryGetValue(sessionKey, out session))
			{
				throw new RpcError("SESSION", 11, "ステージのセッションがありません");
			}
			State.HoleSessions.Remove(sessionKey);
			var row = TrialStageRow(session);
			bool clear = (bool)call.Args["isStageClear"];
			var log = Obj();
			log["characterId"] = session["characterId"];
			log["trialEventCode"] = session["trialEventCode"];
			log["trialEventRound"] = session["round"];
			log["trialEventStageNumber"] = session["stageNumber"];
			log["state"] = clear ? "Cleared" : "Failed";
			State.TrialStageLogs.Add(log);

			var golf = State.Seed["golf"];
			var character = State.Find(State.Characters, "id", (int)session["characterId"]);
			character["experience"] = (int)character["experience"] + (int)golf["rewardExperience"];
			while ((int)character["experience"] >= (int)character["level"] * (int)golf["experiencePerLevel"])
			{
				character["experience"] = (int)character["experience"] - (int)character["level"] * (int)golf["experiencePerLevel"];
				character["level"] = (int)character["level"] + 1;
			}
			int ep = clear && row.ContainsKey("reward_ep") ? (int)row["reward_ep"] : 0;
			int rareEp = clear && row.ContainsKey("reward_rare_ep") ? (int)row["reward_rare_ep"] : 0;
			call.User["gold"] = (int)call.User["gold"] + (int)golf["rewardGold"];
			call.User["ep"] = (int)call.User["ep"] + ep;
			call.User["rareEp"] = (int)call.User["rareEp"] + rareEp;

			var reply = Obj();
			reply["rewardGold"] = golf["rewardGold"];
			reply["rewardExperience"] = golf["rewardExperience"];
			reply["rewardGachaPoints"] = 0;
			reply["rewardItems"] = Array(new JsonData[0]);
			reply["characterInfo"] = character;
			reply["userInfo"] = call.User;
			return reply;
		}

		/// <summary>The stage row that the arguments name by event, round and stage number.</summary>
		JsonData TrialStageRow(JsonData args)
		{
			foreach (JsonData row in State.MasterRows("TrialEventStageTable"))
			{
				if ((int)row["trial_event_code"] == (int)args["trialEventCode"] && (int)row["round"] == (int)args["round"] && (int)row["stage_number"] == (int)args["stageNumber"]) return row;
			}
			return null;
		}
	}
}
