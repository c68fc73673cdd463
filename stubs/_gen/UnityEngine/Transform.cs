// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 localPosition { get; set; }
        public Vector3 eulerAngles { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; }
        public Quaternion rotation { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 forward { get; set; }
        public Vector3 right { get; set; }
        public Transform parent { get; set; }
        public Transform root { get; set; }
        public Transform Find(string n) { throw new System.NotImplementedException(); }
        public Transform GetChild(int index) { throw new System.NotImplementedException(); }
        public void LookAt(Transform target) { }
        public void LookAt(Vector3 worldPosition) { }
        public void Rotate(float xAngle, float yAngle, float zAngle) { }
        public void Rotate(Vector3 axis, float angle) { }
        public void RotateAround(Vector3 point, Vector3 axis, float angle) { }
        public Vector3 TransformPoint(float x, float y, float z) { throw new System.NotImplementedException(); }
        public void Translate(float x, float y, float z) { }
        public void Translate(Vector3 translation) { }
        public void Translate(Vector3 translation, Space relativeTo) { }
    }
}
