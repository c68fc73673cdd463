// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine; using UnityEngine.Advertisements; using GoogleMobileAds.Api;
public class Advertisements : MonoBehaviour
{
        public static Advertisements singleton;
        public RewardBasedVideoAd rewardBasedVideo;
        public void cacheRewardVideo() { }
        public static void Create() { }
        public static void cacheAd() { }
        public static bool isReadyInter() { throw new System.NotImplementedException(); }
        public static void showAdClicked() { }
        public static void visibilityChangeAd(bool visible) { }
}
