// Stands in for the game server's invite, serial and pass codes: a code that the seed lists puts the seed's code reward in a character's present box, once; any other code is refused.
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		[Route("/codes/invite")]
		JsonData UseInviteCode(Call call)
		{
			return UseCode(call, "invite", (string)call.Args["inviteCode"]);
		}

		[Route("/codes/serial")]
		JsonData UseSerialCode(Call call)
		{
			return UseCode(call, "serial", (string)call.Args["serialCode"]);
		}

		[Route("/codes/passcode")]
		JsonData UsePassCode(Call call)
		{
			return UseCode(call, "passcode", (string)call.Args["passCode"]);
		}

		/// <summary>A refused code sends the player back to the code input, not to a retry.</summary>
		JsonData UseCode(Call call, string kind, string code)
		{
			var character = State.Find(State.Characters, "id", (int)call.Args["characterId"]);
			bool known = false;
			foreach (JsonData listed in State.Seed["codes"][kind])
			{
				known |= (string)listed == code;
			}
			if (!known || !State.UsedCodes.Add(character["id"] + "/" + kind + "/" + code))
			{
				throw new RpcError("INVALID_CODE", 3, "このコードは使えません", "CodeInput");
			}
			State.GivePresent((int)character["id"], State.Seed["codeReward"]);
			var reply = Obj();
			reply["success"] = true;
			reply["allPresentCount"] = State.Presents.FindAll(p => (int)p["characterId"] == (int)character["id"]).Count;
			return reply;
		}
	}
}
