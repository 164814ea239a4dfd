// Stands in for the game server's error reports: each report is kept and written to the console.
using System;
using LitJson;

namespace Server
{
	public partial class StandInServer
	{
		[Route("/errors/report")]
		JsonData ErrorReport(Call call)
		{
			State.ErrorReports.Add(call.Args);
			Console.WriteLine("[error report] " + (string)call.Args["logType"] + ": " + (string)call.Args["text"]);
			return Obj();
		}
	}
}
