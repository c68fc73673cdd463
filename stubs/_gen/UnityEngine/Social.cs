// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public static class Social
    {
        public static void LoadAchievements(Action<IAchievement[]> callback) { }
        public static void ShowAchievementsUI() { }
    }
}
