// Stands in for the game server's version check, login, game start and feature flags.
using System;
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		[Route("/version/check", Token = false)]
		JsonData CheckVersion(Call call)
		{
			var reply = Obj();
			reply["apiUrl"] = BaseUrl;
			reply["assetUrl"] = BaseUrl + "/assets/";
			return reply;
		}

		/// <summary>An unknown login id gets a new user with no character.</summary>
		[Route("/login/login", Token = false)]
		JsonData LoginLogin(Call call)
		{
			string loginId = (string)call.Args["loginId"];
			var user = State.Users.Find(u => (string)u["loginId"] == loginId);
			if (user == null)
			{
				user = JsonMapper.ToObject(State.Seed["newUser"].ToJson());
				user["id"] = State.NextId();
				user["loginId"] = loginId;
				State.Users.Add(user);
			}
			string token = Guid.NewGuid().ToString("N");
			State.Sessions[token] = user;
			var character = State.Find(State.Characters, "id", (int)user["selectedCharacterId"]);
			var reply = Obj();
			reply["token"] = token;
			reply["userInfo"] = user;
			reply["characterInfo"] = character;
			reply["characterEquipmentInfo"] = character == null ? null : State.Equipment((int)character["id"]);
			reply["replayBattleDataCount"] = user["replayBattleDataCount"];
			reply["lastEnabledCourse"] = user["lastEnabledCourse"];
			return reply;
		}

		[Route("/game/start")]
		JsonData TapGameStart(Call call)
		{
			return Obj();
		}

		[Route("/features/list")]
		JsonData ListEnabledFeatures(Call call)
		{
			var reply = Obj();
			reply["features"] = State.Features;
			return reply;
		}
	}
}
