// The start: registers the scenes and prefabs, loads the main menu and reads commands.
using System;
using System.IO;
using Leaderboard;
using UnityEngine;

namespace GameHost
{
	static class Program
	{
		static int Main(string[] args)
		{
			Boot();
			bool fromFile = args.Length > 0, echo = fromFile || Console.IsInputRedirected;
			using (TextReader input = fromFile ? File.OpenText(args[0]) : Console.In) {
				while (!Host.QuitRequested) {
					if (!echo) Console.Write("> ");
					string line = input.ReadLine();
					if (line == null) break;
					if (echo && line.Trim().Length > 0) Host.Log("> " + line);
					if (!Commands.Run(line)) break;
				}
			}
			return Host.Errors.Count == 0 ? 0 : 1;
		}

		/// <summary>A fresh start, as when the app opens: the engine reset, the leaderboard server up (unless
		/// LEADERBOARD_URL points elsewhere), the scenes and prefabs registered, and the main menu loaded.</summary>
		internal static void Boot(int seed = 1)
		{
			Host.Reset(seed);
			MainMenuScene.LeaderboardUrl = Environment.GetEnvironmentVariable("LEADERBOARD_URL") ?? LocalLeaderboard();
			MainMenuScene.Register();
			GameplayScenes.Register();
			Application.LoadLevel("MainMenu");
			Host.Step();	// loads the scene at the frame's end
			Host.Step();	// its first frame: Start
		}

		static LeaderboardServer server;

		/// <summary>The game's own leaderboard server, started once in this process on 127.0.0.1 at the port
		/// LEADERBOARD_PORT names, or at a free one.</summary>
		static string LocalLeaderboard()
		{
			int port;
			if (server == null) server = new LeaderboardServer(int.TryParse(Environment.GetEnvironmentVariable("LEADERBOARD_PORT"), out port) ? port : 0);
			return server.Url;
		}
	}
}
