// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
namespace ChartboostSDK
{
    public class Chartboost : MonoBehaviour
    {
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static void Create() { }
        public static void setShouldPauseClickForConfirmation(bool shouldPause) { }
        public static void setAutoCacheAds(bool autoCacheAds) { }
        public static void cacheInterstitial(CBLocation location) { }
        public static bool hasInterstitial(CBLocation location) { throw new System.NotImplementedException(); }
        public static void showInterstitial(CBLocation location) { }
        public static void cacheRewardedVideo(CBLocation location) { }
        public static bool hasRewardedVideo(CBLocation location) { throw new System.NotImplementedException(); }
        public static void showRewardedVideo(CBLocation location) { }
    }
}
