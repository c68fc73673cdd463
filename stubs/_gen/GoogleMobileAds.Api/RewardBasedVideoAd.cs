// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        public event EventHandler<Reward> OnAdRewarded;
        public bool IsLoaded() { throw new System.NotImplementedException(); }
        public void Show() { }
    }
}
