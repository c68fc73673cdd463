// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
public class Vungle
{
        public static event Action onAdStartedEvent;
        public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
        public static event Action<bool> adPlayableEvent;
        public static void init(string androidAppId, string iosAppId, string winAppId) { }
        public static bool isAdvertAvailable() { throw new System.NotImplementedException(); }
        public static void playAdWithOptions(Dictionary<string, object> options) { }
}
