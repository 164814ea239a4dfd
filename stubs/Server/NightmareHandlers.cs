// Stands in for the game server's nightmare stages.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>Each character's fewest strokes of a nightmare stage, by "characterId:stageCode".</summary>
		public Dictionary<string, int> NightmareBests { get; } = new Dictionary<string, int>();
	}

	public partial class StandInServer
	{
		/// <summary>Opens the session of a seed stage whose event is on now; another stage is not allowed.</summary>
		[Route("/nightmare/start")]
		JsonData StartNightmareStage(Call call)
		{
			var stage = State.MasterRow("NightmareStageTable", (int)call.Args["nightmareStageCode"]);
			var nightmareEvent = stage == null ? null : State.MasterRow("NightmareEventTable", (int)stage["master_nightmare_event_code"]);
			if (nightmareEvent != null && State.IsHeldNow(nightmareEvent))
			{
				return AllowedStageSession(call);
			}
			var reply = Obj();
			reply["allowed"] = false;
			return reply;
		}

		/// <summary>Ends the character's stage session that the call names; another key is an error.</summary>
		void EndNightmareSession(Call call)
		{
			JsonData session;
			string sessionKey = (string)call.Args["sessionKey"];
			if (sessionKey == null || !State.HoleSessions.TryGetValue(sessionKey, out session) || (int)session["characterId"] != (int)call.Args["characterId"])
			{
				throw new RpcError("SESSION", 11, "ステージのセッションがありません");
			}
			State.HoleSessions.Remove(sessionKey);
		}

		/// <summary>Ends the stage's session.</summary>
		[Route("/nightmare/giveup")]
		JsonData GiveupNightmareStage(Call call)
		{
			EndNightmareSession(call);
			var reply = Obj();
			reply["userInfo"] = call.User;
			return reply;
		}

		/// <summary>
		/// A cleared stage ends its session and keeps the character's fewest strokes; the first clear
		/// gives the seed's gold.
		/// </summary>
		[Route("/nightmare/finish")]
		JsonData FinishNightmareStage(Call call)
		{
			EndNightmareSession(call);
			string key = (int)call.Args["characterId"] + ":" + (int)call.Args["nightmareStageCode"];
			int strokes = (int)call.Args["strokeCount"];
			int best;
			bool first = !State.NightmareBests.TryGetValue(key, out best);
			State.NightmareBests[key] = first || strokes < best ? strokes : best;
			if (first)
			{
				call.User["gold"] = (int)call.User["gold"] + (int)State.Seed["golf"]["rewardGold"];
			}
			var reply = Obj();
			reply["characterInfo"] = State.Find(State.Characters, "id", (int)call.Args["characterId"]);
			reply["userInfo"] = call.User;
			reply["initialReward"] = first;
			reply["bestStrokeCount"] = State.NightmareBests[key];
			return reply;
		}
	}
}
