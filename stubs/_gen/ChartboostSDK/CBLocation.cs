// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation HomeScreen;
    }
}
