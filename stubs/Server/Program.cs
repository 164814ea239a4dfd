// Stands in for the game server: runs the server on 127.0.0.1 until the process is stopped.
using System;
using System.Threading;

namespace Server
{
	public static class Program
	{
		/// <summary>The port comes from the first argument, else EAGLE_SERVER_PORT, else 8731.</summary>
		public static void Main(string[] args)
		{
			string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("EAGLE_SERVER_PORT");
			var server = new StandInServer();
			server.Start(string.IsNullOrEmpty(port) ? 8731 : int.Parse(port));
			Console.WriteLine("Server stand-in at " + server.BaseUrl);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
