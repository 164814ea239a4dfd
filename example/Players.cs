// Server stand-in records for a player who has played before.
using LitJson;
using Server;

namespace Example
{
	public static class Players
	{
		/// <summary>Adds a user with the login id and one character, its tutorial at the step.</summary>
		public static void Add(State state, string loginId, int tutorialStep)
		{
			var character = StandInServer.Obj();
			character["id"] = state.NextId();
			character["name"] = "Player";
			character["gender"] = 1;
			character["level"] = 1;
			character["experience"] = 50;
			character["rank"] = 0;
			character["maxStamina"] = 30;
			character["stamina"] = 20;
			character["staminaUpdatedAt"] = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
			character["mp"] = 100;
			state.Characters.Add(character);
			state.UnlockedHoles.Add(State.HoleRecord((int)character["id"], 1));
			var user = JsonMapper.ToObject(state.Seed["newUser"].ToJson());
			user["id"] = state.NextId();
			user["loginId"] = loginId;
			user["selectedCharacterId"] = character["id"];
			user["tutorialStep"] = tutorialStep;
			state.Users.Add(user);
			// What a player has come by: the seed's currencies, items and what the character wears.
			var stock = state.Seed["player"];
			foreach (string key in stock["user"].Keys) user[key] = stock["user"][key];
			foreach (string key in stock["character"].Keys) character[key] = stock["character"][key];
			state.Outfit((int)character["id"], stock["items"]);
		}

		/// <summary>Gives the player of the login id the seed's "veteran" stock: more gold, and rare items at their levels.</summary>
		public static void AddVeteranStock(State state, string loginId)
		{
			var user = state.Users.Find(u => (string)u["loginId"] == loginId);
			var stock = state.Seed["veteran"];
			foreach (string key in stock["user"].Keys) user[key] = stock["user"][key];
			foreach (JsonData entry in stock["items"])
			{
				var item = state.GiveItem((int)user["selectedCharacterId"], (int)entry["masterItemCode"], (int)entry["amount"]);
				if (entry.ContainsKey("level")) item["level"] = entry["level"];
			}
		}

		/// <summary>Puts the user's character in the team, in the role (GUILD_MEMBERSHIP_TYPE).</summary>
		public static void JoinTeam(State state, string loginId, int guildId, int membershipType)
		{
			var user = state.Users.Find(u => (string)u["loginId"] == loginId);
			var character = State.Find(state.Characters, "id", (int)user["selectedCharacterId"]);
			state.LoadTeams();
			character["guildId"] = guildId;
			character["guildMembershipType"] = membershipType;
		}

		/// <summary>A nightmare event is held, from yesterday to tomorrow.</summary>
		public static void HoldNightmareEvent(State state)
		{
			var nightmare = StandInServer.Obj();
			nightmare["code"] = 1;
			nightmare["start_at"] = System.DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd HH:mm:ss");
			nightmare["end_at"] = System.DateTime.Now.AddDays(1).ToString("yyyy/MM/dd HH:mm:ss");
			nightmare["banner_image"] = "banner_trial";
			state.MasterRows("NightmareEventTable").Add(nightmare);
		}

		/// <summary>
		/// The device keeps the first character's nightmare stage 1 unfinished: its session key and its
		/// start, as the game saves them, under the character's keys; the server keeps the session.
		/// </summary>
		public static void LeaveNightmareUnfinished(State state)
		{
			var session = StandInServer.Obj();
			session["characterId"] = state.Characters[0]["id"];
			session["nightmareStageCode"] = 1;
			state.HoleSessions["nightmare"] = session;
			string character = "Character" + state.Characters[0]["id"] + ".";
			UnityEngine.PlayerPrefs.SetString(character + "NightmareResumeSessionKey", "nightmare");
			UnityEngine.PlayerPrefs.SetString(character + "NightmareResumeRecord", "{\"stageCode\":1,\"holeNumber\":1,\"greenType\":1,\"windAngle\":0.0,\"windVelocity\":0.0,\"holeRecords\":[]}");
		}
	}
}
