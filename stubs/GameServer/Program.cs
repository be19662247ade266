// Stand-in for the game server: prints each text frame a client sends and sends each stdin line to every client.
using System;
using System.Threading;

internal static class Program
{
	public static void Main(string[] args)
	{
		GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 22322);
		server.Received += Console.WriteLine;
		server.Start();
		Console.Error.WriteLine("Game server stand-in on ws://127.0.0.1:" + server.Port + "/");
		string line;
		while ((line = Console.ReadLine()) != null)
			server.Send(line);
		// Input ended (e.g. a pipe): keep serving and printing until stopped.
		Thread.Sleep(Timeout.Infinite);
	}
}
