// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public class GameObject : UnityEngine.Object
    {
        public GameObject() { }
        public GameObject(string name) { }
        public Component AddComponent(Type t) { throw new System.NotImplementedException(); }
        public string tag { get; set; }
        public bool activeInHierarchy => false;
        public Transform transform { get; set; }
        public GameObject gameObject { get; set; }
        public bool activeSelf { get; set; }
        public int layer { get; set; }
        public void SetActive(bool value) { }
        public bool CompareTag(string tag) { throw new System.NotImplementedException(); }
        public T GetComponent<T>() { throw new System.NotImplementedException(); }
        public T[] GetComponentsInChildren<T>() { throw new System.NotImplementedException(); }
        public T AddComponent<T>() where T : Component { throw new System.NotImplementedException(); }
        public static GameObject Find(string name) { throw new System.NotImplementedException(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { throw new System.NotImplementedException(); }
    }
}
