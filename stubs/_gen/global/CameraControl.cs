// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
public class CameraControl : MonoBehaviour
{
        public void SetInput(float X, float Y) { }
}
