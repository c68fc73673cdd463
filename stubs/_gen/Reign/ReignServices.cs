// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
namespace Reign
{
    public class ReignServices
    {
        public static void CaptureScreenShot(CaptureScreenShotCallbackMethod callback) { }
        public delegate void CaptureScreenShotCallbackMethod(byte[] data);
    }
}
