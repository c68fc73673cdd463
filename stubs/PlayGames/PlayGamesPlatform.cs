// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform), used by MenuScreenScript and ScoresDemo:
// Authenticate signs in a local player; ReportProgress and ReportScore record and print what they were given and
// answer success; the Show*UI calls print that the screen would open; LoadScores answers from the reported scores.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		const string LocalPlayer = "LocalPlayer";

		static PlayGamesPlatform instance;

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static bool DebugLogEnabled { get; set; }

		bool signedIn;
		readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		readonly Dictionary<string, Dictionary<string, long>> bestScores = new Dictionary<string, Dictionary<string, long>>();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (instance == null) instance = new PlayGamesPlatform();
		}

		public void Authenticate(Action<bool> callback, bool silent)
		{
			signedIn = true;
			Host.Log("[PlayGames] signed in as " + LocalPlayer);
			callback(true);
		}

		public bool IsAuthenticated() { return signedIn; }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!SignedIn("ReportProgress " + achievementID, callback)) return;
			this.progress[achievementID] = progress;
			Host.Log("[PlayGames] ReportProgress " + achievementID + " " + progress + " ok");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!SignedIn("ReportScore " + score + " to " + board, callback)) return;
			if (!bestScores.TryGetValue(board, out Dictionary<string, long> players)) bestScores[board] = players = new Dictionary<string, long>();
			if (!players.TryGetValue(LocalPlayer, out long best) || score > best) players[LocalPlayer] = score;
			Host.Log("[PlayGames] ReportScore " + score + " to " + board + " ok");
			callback(true);
		}

		/// <summary>The board's best score of each player, highest first, ranked from 1.</summary>
		public void LoadScores(string leaderboardId, Action<IScore[]> callback)
		{
			Dictionary<string, long> players;
			if (!signedIn || !bestScores.TryGetValue(leaderboardId, out players)) players = new Dictionary<string, long>();
			IScore[] scores = players.OrderByDescending(p => p.Value).Select((p, i) => (IScore)new Score(p.Key, p.Value, i + 1)).ToArray();
			Host.Log("[PlayGames] LoadScores " + leaderboardId + ": " + scores.Length + " scores");
			callback(scores);
		}

		public void ShowAchievementsUI() { Host.Log("[PlayGames] " + (signedIn ? "the achievements screen would open" : "not signed in: no achievements screen")); }

		public void ShowLeaderboardUI() { Host.Log("[PlayGames] " + (signedIn ? "the leaderboards screen would open" : "not signed in: no leaderboards screen")); }

		/// <summary>Test hook: signed out, nothing reported.</summary>
		public static void ResetForTest() { instance = null; }

		bool SignedIn(string what, Action<bool> callback)
		{
			if (signedIn) return true;
			Host.Log("[PlayGames] " + what + " failed: not signed in");
			callback(false);
			return false;
		}

		class Score : IScore
		{
			public string userID { get; }
			public long value { get; }
			public int rank { get; }

			public Score(string userID, long value, int rank) { this.userID = userID; this.value = value; this.rank = rank; }
		}
	}

	/// <summary>Only the return type of the project's IClientImpl.CreateTokenClient.</summary>
	public interface TokenClient { }
}
