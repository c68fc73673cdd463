// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public class Component : UnityEngine.Object
    {
        public Transform transform { get; set; }
        public GameObject gameObject { get; set; }
        public T GetComponent<T>() { throw new System.NotImplementedException(); }
        public T GetComponentInChildren<T>() { throw new System.NotImplementedException(); }
    }
}
