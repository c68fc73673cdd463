// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
namespace Reign
{
    public class InAppPurchaseAPI
    {
        public void Buy(string inAppID, Action<string, string, bool> purchasedCallback) { }
        public void Restore(Action<string, bool> restoreCallback) { }
        public void GetProductInfo(Action<InAppPurchaseInfo[], bool> callback) { }
        public void AwardInterruptedPurchases(Action<string, bool> callback) { }
    }
}
