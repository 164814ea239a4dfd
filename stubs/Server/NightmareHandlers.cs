// Stands in for the game server's nightmare stages.
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		[Route("/nightmare/giveup")]
		JsonData GiveupNightmareStage(Call call)
		{
			var reply = Obj();
			reply["userInfo"] = call.User;
			return reply;
		}
	}
}
