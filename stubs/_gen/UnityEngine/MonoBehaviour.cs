// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { }
        public void CancelInvoke(string methodName) { }
        public bool IsInvoking(string methodName) { throw new System.NotImplementedException(); }
        public void StartCoroutine(IEnumerator routine) { }
        public void StopAllCoroutines() { }
    }
}
