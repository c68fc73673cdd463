// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public static class Application
    {
        public static void LoadLevel(string name) { }
        public static void LoadLevel(int index) { }
        public static void LoadLevelAdditive(string name) { }
        public static void OpenURL(string url) { }
        public static void Quit() { }
        public static int loadedLevel { get; set; }
        public static string loadedLevelName { get; set; }
        public static RuntimePlatform platform { get; set; }
        public static int targetFrameRate { get; set; }
    }
}
