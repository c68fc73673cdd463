// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
namespace Reign
{
    public static class InAppPurchaseManager
    {
        public static InAppPurchaseAPI MainInAppAPI { get; set; }
        public static void Init(InAppPurchaseDesc desc, Action<bool> createdCallback) { }
    }
}
