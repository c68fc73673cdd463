// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main { get; set; }
        public float aspect { get; set; }
        public float fieldOfView { get; set; }
        public float farClipPlane { get; set; }
        public Vector3 WorldToScreenPoint(Vector3 position) { throw new System.NotImplementedException(); }
        public Vector3 WorldToViewportPoint(Vector3 position) { throw new System.NotImplementedException(); }
    }
}
