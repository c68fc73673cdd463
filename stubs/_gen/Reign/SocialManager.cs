// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
namespace Reign
{
    public static class SocialManager
    {
        public static void Init(SocialDesc desc) { }
        public static void Share(byte[] data, string dataFilename, string text, string title, string desc, SocialShareDataTypes type) { }
    }
}
