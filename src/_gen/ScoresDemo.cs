// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
public class ScoresDemo : MonoBehaviour
{
        public static ScoresDemo singleton;
        public static bool[] achievementsCompleted;
        public static bool[] achievementsCompletedGooglePlay;
        public static string[] googleAchievementIds;
        public static bool loginFunctionCalled;
        public static Vector3 positionGPlus;
        public void GooglePlusUpdate(bool show) { }
        public void GooglePlusVisibility(bool visible) { }
        public void ReportScoreButton_Clicked(int leaderboardNumber, int score, LeaderboardScreen screen) { }
        public void ShowLeaderboardsButton_Clicked() { }
        public void requestScoreButton_Clicked(int leaderboardNumber, LeaderboardScreen screen) { }
}
