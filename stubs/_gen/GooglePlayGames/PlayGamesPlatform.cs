// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; set; }
        public static bool DebugLogEnabled { get; set; }
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
        public void Authenticate(Action<bool> callback, bool silent) { }
        public bool IsAuthenticated() { throw new System.NotImplementedException(); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { }
        public void ReportScore(long score, string board, Action<bool> callback) { }
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
    }
}
