// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine; using UnityEngine.Advertisements; using GoogleMobileAds.Api;
public class VelrinorUnityAds : MonoBehaviour
{
        public static string ZoneRewardString;
        public static bool isReady(string zone) { throw new System.NotImplementedException(); }
        public static void ShowAds(string zone, ShowOptions options) { }
}
