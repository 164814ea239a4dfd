// Stands in for the game server's version check, login (and the transfer's), game start and feature flags.
using System;
using System.Collections.Generic;
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		/// <summary>A client older than the seed's required version for its platform is told to update (needUpdate).</summary>
		[Route("/version/check", Token = false)]
		JsonData CheckVersion(Call call)
		{
			var required = State.Seed["requiredClientVersions"];
			string platform = ((int)call.Args["platform"]).ToString();
			var reply = Obj();
			reply["apiUrl"] = BaseUrl;
			reply["assetUrl"] = BaseUrl + "/assets/";
			reply["needUpdate"] = required.ContainsKey(platform) && (int)call.Args["clientVersion"] < (int)required[platform];
			return reply;
		}

		/// <summary>
		/// An unknown device id gets a new user with no character; a transfer id ("smartict/...") logs
		/// in only to the account that holds it.
		/// </summary>
		[Route("/login/login", Token = false)]
		JsonData LoginLogin(Call call)
		{
			string loginId = (string)call.Args["loginId"];
			var user = State.Users.Find(u => (string)u["loginId"] == loginId);
			if (user == null && loginId.StartsWith("smartict/"))
			{
				user = TransferAccount(loginId);
			}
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

		/// <summary>The seed's account that holds the transfer id, as a user with its character; an id that no account holds is refused.</summary>
		JsonData TransferAccount(string loginId)
		{
			foreach (JsonData account in State.Seed["transferAccounts"])
			{
				if ((string)account["loginId"] != loginId) continue;
				var character = JsonMapper.ToObject(account["character"].ToJson());
				character["id"] = State.NextId();
				character["staminaUpdatedAt"] = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
				State.Characters.Add(character);
				State.Outfit((int)character["id"], account["items"]);
				State.UnlockedHoles.Add(State.HoleRecord((int)character["id"], 1));
				var user = JsonMapper.ToObject(State.Seed["newUser"].ToJson());
				foreach (string key in account["user"].Keys) user[key] = account["user"][key];
				user["id"] = State.NextId();
				user["loginId"] = loginId;
				user["selectedCharacterId"] = character["id"];
				State.Users.Add(user);
				return user;
			}
			throw new RpcError("TRANSFER", 14, "この引き継ぎIDのデータはありません");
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
