// Stands in for the game server's replay battles: a hole set played against another player's saved records.
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;

namespace Server
{
	public partial class State
	{
		List<JsonData> replayBattles;

		/// <summary>
		/// The replay battles: id, characterId, holeSetCode, parentBattleId (the battle played
		/// against, or null), started, and records (the saved play of each hole by its code). The
		/// seed's battles of other players come first.
		/// </summary>
		public List<JsonData> ReplayBattles
		{
			get
			{
				if (replayBattles == null)
				{
					replayBattles = new List<JsonData>();
					foreach (JsonData battle in Seed["replayBattles"]) replayBattles.Add(JsonMapper.ToObject(battle.ToJson()));
				}
				return replayBattles;
			}
		}

		/// <summary>The cup positions of the replay battles' holes; seeded, so a run plays the same greens.</summary>
		public Random Greens { get; } = new Random(1);

		/// <summary>The codes of the holes of a hole set, in the order played.</summary>
		public List<int> HoleSetHoles(int holeSetCode)
		{
			var codes = new List<int>();
			foreach (JsonData code in MasterRow("HoleSetTable", holeSetCode)["master_hole_code"]) codes.Add((int)code);
			return codes;
		}

		/// <summary>A battle whose every hole has its record saved.</summary>
		public bool IsBattleFinished(JsonData battle)
		{
			return HoleSetHoles((int)battle["holeSetCode"]).TrueForAll(code => battle["records"].ContainsKey(code.ToString()));
		}
	}

	public partial class StandInServer
	{
		/// <summary>A new battle on the hole set, against the latest finished battle of another character on it, if any.</summary>
		[Route("/replay_battles/create")]
		JsonData CreateReplayBattle(Call call)
		{
			int characterId = (int)call.Args["characterId"];
			int holeSetCode = (int)call.Args["holeSetCode"];
			var parent = State.ReplayBattles.FindLast(b => (int)b["characterId"] != characterId && (int)b["holeSetCode"] == holeSetCode && State.IsBattleFinished(b));
			var battle = Obj();
			battle["id"] = State.NextId();
			battle["characterId"] = characterId;
			battle["holeSetCode"] = holeSetCode;
			battle["parentBattleId"] = parent == null ? null : parent["id"];
			battle["started"] = false;
			battle["records"] = Obj();
			State.ReplayBattles.Add(battle);
			var reply = Obj();
			reply["replayBattleId"] = battle["id"];
			reply["parentBattleId"] = battle["parentBattleId"];
			return reply;
		}

		/// <summary>
		/// Starts a hole of the battle; the first spends the hole set's stamina. Answers the
		/// opponent's record of the hole, or with no opponent a record of the caller's own with the
		/// hole's green and wind and no shots.
		/// </summary>
		[Route("/replay_battles/start_hole")]
		JsonData StartReplayBattleHole(Call call)
		{
			var battle = Battle(call);
			int code = (int)call.Args["masterHoleCode"];
			if (!(bool)battle["started"])
			{
				var character = Character(call);
				State.SpendStamina(character, (int)State.MasterRow("HoleSetTable", (int)battle["holeSetCode"])["stamina_cost"]);
				battle["started"] = true;
			}
			JsonData record;
			if (battle["parentBattleId"] != null)
			{
				// The record is saved without its player's name, which the server gives.
				var parent = State.Find(State.ReplayBattles, "id", (int)battle["parentBattleId"]);
				record = JsonMapper.ToObject(parent["records"][code.ToString()].ToJson());
				var opponent = State.Find(State.Characters, "id", (int)parent["characterId"]);
				if (opponent != null) record["characterName"] = opponent["name"];
			}
			else
			{
				record = Obj();
				record["characterId"] = battle["characterId"];
				record["characterFirstMp"] = 0;
				record["masterHoleSetCode"] = battle["holeSetCode"];
				record["masterHoleCode"] = code;
				record["cupPosition"] = State.Greens.Next(1, (int)State.Seed["replayBattle"]["greenCount"] + 1);
				record["windDirection"] = Math.Round(State.Wind.NextDouble() * 360, 1);
				record["windForce"] = Math.Round(State.Wind.NextDouble() * (int)State.Seed["golf"]["windVelocityMax"], 1);
				record["shotRecords"] = Array(new JsonData[0]);
			}
			var reply = Obj();
			reply["holePlayRecordInfo"] = record;
			return reply;
		}

		/// <summary>The battle goes on to the hole: the hole it is on now.</summary>
		[Route("/replay_battles/decide_hole")]
		JsonData DecideReplayBattleHole(Call call)
		{
			Battle(call)["currentHole"] = call.Args["masterHoleCode"];
			return Obj();
		}

		/// <summary>
		/// Keeps the hole's record (base64 of its JSON). The last hole ends the battle: against an
		/// opponent, fewer strokes over the set win the class's battle points and more lose them; a
		/// class is gained at 1000 points, with its rewards as presents, and lost below 0.
		/// </summary>
		[Route("/replay_battles/save_record")]
		JsonData SaveHolePlayRecord(Call call)
		{
			var battle = Battle(call);
			string text = Encoding.UTF8.GetString(Convert.FromBase64String((string)call.Args["playRecord"]));
			battle["records"][((int)call.Args["masterHoleCode"]).ToString()] = JsonMapper.ToObject(text);
			var reply = Obj();
			reply["isSuccess"] = true;
			reply["rewardInfo"] = null;
			reply["characterInfo"] = null;
			if (!State.IsBattleFinished(battle))
			{
				return reply;
			}
			var character = Character(call);
			int points = 0;
			bool promoted = false;
			if (battle["parentBattleId"] != null)
			{
				var parent = State.Find(State.ReplayBattles, "id", (int)battle["parentBattleId"]);
				int stake = Stake(character);
				int balance = Strokes(parent) - Strokes(battle);
				points = balance > 0 ? stake : balance < 0 ? -stake : 0;
				promoted = AddRankPoints(character, points);
			}
			var rewardInfo = Obj();
			rewardInfo["rankPoints"] = points;
			rewardInfo["isPromoted"] = promoted;
			rewardInfo["unlockedHoleIds"] = Array(new JsonData[0]);
			reply["rewardInfo"] = rewardInfo;
			reply["characterInfo"] = character;
			return reply;
		}

		/// <summary>The battle points that the character's class wins or loses.</summary>
		int Stake(JsonData character)
		{
			return (int)State.MasterRow("PlayerRankTable", (int)character["rank"])["battle_points"];
		}

		/// <summary>
		/// Adds the points to the character's class points: a class is gained at 1000 points, with its
		/// rewards as presents, and lost below 0. True when a class is gained.
		/// </summary>
		bool AddRankPoints(JsonData character, int points)
		{
			int rank = (int)character["rank"];
			int rankPoints = State.Int(character, "rankPoints") + points;
			bool promoted = false;
			if (rankPoints >= 1000 && State.MasterRow("PlayerRankTable", rank + 1) != null)
			{
				rank++;
				rankPoints -= 1000;
				promoted = true;
				GiveRankRewards((int)character["id"], rank);
			}
			else if (rankPoints < 0)
			{
				rankPoints = rank > 0 ? rankPoints + 1000 : 0;
				rank = Math.Max(0, rank - 1);
			}
			character["rank"] = rank;
			character["rankPoints"] = Math.Min(rankPoints, 999);
			return promoted;
		}

		/// <summary>The caller's battle named by the call; another's or none is an error.</summary>
		JsonData Battle(Call call)
		{
			var battle = State.Find(State.ReplayBattles, "id", (int)call.Args["replayBattleId"]);
			if (battle == null || (int)battle["characterId"] != (int)call.Args["characterId"])
			{
				throw new RpcError("REPLAY_BATTLE", 13, "バトルがありません");
			}
			return battle;
		}

		/// <summary>The strokes of the battle's saved records: each hole's last shot number, which counts the penalties.</summary>
		static int Strokes(JsonData battle)
		{
			int strokes = 0;
			foreach (string code in battle["records"].Keys)
			{
				var shots = battle["records"][code]["shotRecords"];
				if (shots.Count > 0) strokes += (int)shots[shots.Count - 1]["shotNumber"];
			}
			return strokes;
		}

		/// <summary>The class's rewards (the reward rows under its reward name) go to the present box.</summary>
		void GiveRankRewards(int characterId, int rank)
		{
			var name = (string)State.MasterRow("PlayerRankTable", rank)["master_reward_name"];
			foreach (JsonData row in State.MasterRows("RewardTable"))
			{
				if ((string)row["name"] != name) continue;
				State.GivePresent(characterId, row);
			}
		}
	}
}
