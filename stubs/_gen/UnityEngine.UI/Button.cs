// GENERATED SKELETON - replace with the real stand-in
using System; using System.Collections; using System.Collections.Generic;
using UnityEngine;
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; }
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
        {
        }
    }
}
