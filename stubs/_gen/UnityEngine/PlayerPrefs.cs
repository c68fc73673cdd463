// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static void DeleteAll() { }
        public static int GetInt(string key, int defaultValue) { throw new System.NotImplementedException(); }
        public static int GetInt(string key) { throw new System.NotImplementedException(); }
        public static string GetString(string key, string defaultValue) { throw new System.NotImplementedException(); }
        public static void SetInt(string key, int value) { }
        public static void SetString(string key, string value) { }
        public static void Save() { }
    }
}
