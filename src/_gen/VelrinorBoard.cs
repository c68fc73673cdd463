// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
public class VelrinorBoard : MonoBehaviour
{
        public static VelrinorBoard instance;
        public static string PlayerName;
        public static string EmailId;
        public static string globalLeaderBoard1Rank;
        public static string globalLeaderBoard2Rank;
        public string dailyRank;
        public void SubmitScore(LeaderboardScreen screen, float score, int leaderboardIndex) { }
        public void fetchNextScore(LeaderboardScreen screen, int leaderboardIndex, bool next) { }
        public void updateNameEmailId(string name, string emailId) { }
}
