// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        public static void Destroy(Object obj) { }
        public static void DontDestroyOnLoad(Object target) { }
        public static T Instantiate<T>(T original) where T : Object { throw new System.NotImplementedException(); }
        public static T FindObjectOfType<T>() where T : Object { throw new System.NotImplementedException(); }
        public static T[] FindObjectsOfType<T>() where T : Object { throw new System.NotImplementedException(); }
        public static implicit operator bool(Object exists) { throw new System.NotImplementedException(); }
    }
}
