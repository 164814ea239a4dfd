// Stands in for the game server's character creation, tutorial progress, user info and user flags.
using System;
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		/// <summary>
		/// A character as the seed's "newCharacter" becomes the user's; the seed's "newCharacterHoles"
		/// are unlocked for it.
		/// </summary>
		[Route("/characters/create")]
		JsonData CreateCharacter(Call call)
		{
			var character = JsonMapper.ToObject(State.Seed["newCharacter"].ToJson());
			character["id"] = State.NextId();
			character["name"] = call.Args["name"];
			character["gender"] = call.Args["gender"];
			character["staminaUpdatedAt"] = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
			State.Characters.Add(character);
			call.User["selectedCharacterId"] = character["id"];
			State.Outfit((int)character["id"], State.Seed["newCharacterItems"]);
			foreach (JsonData code in State.Seed["newCharacterHoles"])
			{
				var hole = Obj();
				hole["characterId"] = character["id"];
				hole["masterHoleCode"] = code;
				hole["strokeRecord"] = null;
				hole["playPointsRecord"] = null;
				State.UnlockedHoles.Add(hole);
			}
			var reply = Obj();
			reply["characterId"] = character["id"];
			return reply;
		}

		[Route("/users/tutorial")]
		JsonData SaveTutorialProgress(Call call)
		{
			call.User["tutorialStep"] = call.Args["tutorialStep"];
			var reply = Obj();
			reply["tutorialStep"] = call.User["tutorialStep"];
			return reply;
		}

		[Route("/users/info")]
		JsonData GetUserInfo(Call call)
		{
			var reply = Obj();
			reply["userInfo"] = call.User;
			return reply;
		}

		[Route("/users/flags")]
		JsonData GetUserFlags(Call call)
		{
			var reply = Obj();
			reply["userFlags"] = Flags(call.User);
			return reply;
		}

		/// <summary>Sets the flag's value, adding the flag if the user has none of that key.</summary>
		[Route("/users/flags/set")]
		JsonData SetUserFlag(Call call)
		{
			JsonData flags = Flags(call.User);
			JsonData flag = null;
			foreach (JsonData f in flags)
			{
				if ((string)f["key"] == (string)call.Args["key"]) flag = f;
			}
			if (flag == null)
			{
				flag = Obj();
				flag["key"] = call.Args["key"];
				flags.Add(flag);
			}
			flag["value"] = call.Args["value"];
			var reply = Obj();
			reply["userFlags"] = flags;
			return reply;
		}

		JsonData Flags(JsonData user)
		{
			JsonData flags;
			if (!State.UserFlags.TryGetValue((int)user["id"], out flags))
			{
				flags = Array(new JsonData[0]);
				State.UserFlags[(int)user["id"]] = flags;
			}
			return flags;
		}
	}
}
