// Stands in for the game server's holes: a hole's confirm, start and finish.
using System;
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class State
	{
		/// <summary>The started holes by session key: characterId and masterHoleCode.</summary>
		public Dictionary<string, JsonData> HoleSessions { get; } = new Dictionary<string, JsonData>();

		/// <summary>The wind of a confirmed hole; seeded, so a run plays the same wind.</summary>
		public Random Wind { get; } = new Random(1);

		/// <summary>A character's unlocked holes (CharacterHoleInfo records).</summary>
		public List<JsonData> HolesOf(int characterId)
		{
			return UnlockedHoles.FindAll(h => (int)h["characterId"] == characterId);
		}

		public static JsonData HoleRecord(int characterId, int code)
		{
			var hole = StandInServer.Obj();
			hole["characterId"] = characterId;
			hole["masterHoleCode"] = code;
			hole["strokeRecord"] = null;
			hole["playPointsRecord"] = null;
			return hole;
		}

		/// <summary>The hole master's rows, as the seed's bundle holds them.</summary>
		public JsonData HoleRows
		{
			get { return Bundles["MasterData/HoleTable"]["mainAsset"]["fields"]["rows"]; }
		}
	}

	public partial class StandInServer
	{
		/// <summary>A hole that the character has unlocked, with the wind it is played in.</summary>
		[Route("/holes/confirm")]
		JsonData ConfirmHole(Call call)
		{
			var hole = UnlockedHole(call);
			var info = JsonMapper.ToObject(hole.ToJson());
			info["windAngle"] = Math.Round(State.Wind.NextDouble() * 360, 1);
			info["windVelocity"] = Math.Round(State.Wind.NextDouble() * (int)State.Seed["golf"]["windVelocityMax"], 1);
			var reply = Obj();
			reply["characterHoleInfo"] = info;
			return reply;
		}

		/// <summary>Spends the hole's stamina and opens its session; short stamina is an error.</summary>
		[Route("/holes/start")]
		JsonData StartHole(Call call)
		{
			var hole = UnlockedHole(call);
			var character = State.Find(State.Characters, "id", (int)hole["characterId"]);
			State.SpendStamina(character, (int)HoleRow((int)hole["masterHoleCode"])["stamina_cost"]);
			string sessionKey = Guid.NewGuid().ToString("N");
			var session = Obj();
			session["characterId"] = hole["characterId"];
			session["masterHoleCode"] = hole["masterHoleCode"];
			State.HoleSessions[sessionKey] = session;
			var reply = Obj();
			reply["started"] = true;
			reply["sessionKey"] = sessionKey;
			reply["characterHoleInfo"] = hole;
			return reply;
		}

		/// <summary>
		/// Ends the session: keeps the best strokes and play points, adds the play points to the
		/// character's, gives the seed's gold and experience, and unlocks the next hole of the course.
		/// </summary>
		[Route("/holes/finish")]
		JsonData FinishHole(Call call)
		{
			JsonData session;
			string sessionKey = (string)call.Args["sessionKey"];
			if (sessionKey == null || !State.HoleSessions.TryGetValue(sessionKey, out session))
			{
				throw new RpcError("SESSION", 11, "ホールのセッションがありません");
			}
			State.HoleSessions.Remove(sessionKey);
			int characterId = (int)session["characterId"];
			int code = (int)session["masterHoleCode"];
			var holes = State.HolesOf(characterId);
			var hole = holes.Find(h => (int)h["masterHoleCode"] == code);
			int strokes = (int)call.Args["strokeCount"];
			int playPoints = (int)call.Args["playPoints"];
			if (hole["strokeRecord"] == null || (int)hole["strokeRecord"] > strokes) hole["strokeRecord"] = strokes;
			if (hole["playPointsRecord"] == null || (int)hole["playPointsRecord"] < playPoints) hole["playPointsRecord"] = playPoints;

			var golf = State.Seed["golf"];
			var character = State.Find(State.Characters, "id", characterId);
			character["playPoints"] = State.Int(character, "playPoints") + playPoints;
			character["experience"] = (int)character["experience"] + (int)golf["rewardExperience"];
			while ((int)character["experience"] >= (int)character["level"] * (int)golf["experiencePerLevel"])
			{
				character["experience"] = (int)character["experience"] - (int)character["level"] * (int)golf["experiencePerLevel"];
				character["level"] = (int)character["level"] + 1;
			}
			call.User["gold"] = (int)call.User["gold"] + (int)golf["rewardGold"];

			var unlocked = new JsonData();
			unlocked.SetJsonType(JsonType.Array);
			JsonData next = null;
			var nextRow = NextHoleRow(HoleRow(code));
			if (nextRow != null && holes.Find(h => (int)h["masterHoleCode"] == (int)nextRow["code"]) == null)
			{
				next = State.HoleRecord(characterId, (int)nextRow["code"]);
				State.UnlockedHoles.Add(next);
				unlocked.Add((int)nextRow["code"]);
			}
			var reply = Obj();
			reply["unlockedHoleIds"] = unlocked;
			reply["nextCharacterHoleInfo"] = next;
			reply["rewardGold"] = golf["rewardGold"];
			reply["rewardExperience"] = golf["rewardExperience"];
			reply["rewardGachaPoints"] = 0;
			reply["rewardItem"] = null;
			reply["rewardItemIsPresent"] = false;
			reply["medalBonuses"] = new JsonData();
			reply["medalBonuses"].SetJsonType(JsonType.Array);
			reply["characterInfo"] = character;
			var guild = TeamEventGuild(character, code);
			if (guild != null)
			{
				character["teamEventPp"] = Points(character, "teamEventPp") + playPoints;
				guild["teamEventTep"] = Points(guild, "teamEventTep") + playPoints;
			}
			reply["teamEventPp"] = guild == null ? null : (JsonData)playPoints;
			reply["teamEventTep"] = guild == null ? null : (JsonData)playPoints;
			reply["teamEventPpCoefficient"] = null;
			return reply;
		}

		/// <summary>The character's team while a team event goes on whose target course holds the hole, else null.</summary>
		JsonData TeamEventGuild(JsonData character, int code)
		{
			int course = (int)HoleRow(code)["master_course_code"];
			foreach (JsonData row in State.MasterRows("TeamEventTable"))
			{
				if (State.IsHeldNow(row) && (int)row["target_course_code"] == course)
				{
					return Guild(State.GuildOf(character) ?? 0);
				}
			}
			return null;
		}

		/// <summary>The caller's unlocked hole named by the call; a hole not unlocked is an error.</summary>
		JsonData UnlockedHole(Call call)
		{
			int characterId = (int)call.Args["characterId"];
			int code = (int)call.Args["masterHoleCode"];
			var hole = State.HolesOf(characterId).Find(h => (int)h["masterHoleCode"] == code);
			if (hole == null)
			{
				throw new RpcError("HOLE_LOCKED", 12, "このホールはまだ遊べません");
			}
			return hole;
		}

		JsonData HoleRow(int code)
		{
			foreach (JsonData row in State.HoleRows)
			{
				if ((int)row["code"] == code) return row;
			}
			return null;
		}

		/// <summary>The hole after this one in its course and category, else the first of the next course.</summary>
		JsonData NextHoleRow(JsonData row)
		{
			JsonData next = null;
			foreach (JsonData other in State.HoleRows)
			{
				if ((string)other["category"] != (string)row["category"]) continue;
				bool after = (int)other["master_course_code"] == (int)row["master_course_code"]
					? (int)other["hole_num"] > (int)row["hole_num"]
					: (int)other["master_course_code"] > (int)row["master_course_code"];
				if (after && (next == null || Order(other) < Order(next))) next = other;
			}
			return next;
		}

		static int Order(JsonData row)
		{
			return (int)row["master_course_code"] * 100 + (int)row["hole_num"];
		}
	}
}
