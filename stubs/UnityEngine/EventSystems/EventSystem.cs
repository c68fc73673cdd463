// Stand-in for Unity's EventSystem: which UI object is selected (for keys and pads). No input is routed here.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		static readonly List<EventSystem> systems = new List<EventSystem>();

		/// <summary>The most recently enabled EventSystem that is still enabled.</summary>
		public static EventSystem current
		{
			get
			{
				systems.RemoveAll(s => !s);
				return systems.Count > 0 ? systems[systems.Count - 1] : null;
			}
		}

		/// <summary>Set by the scene, as in the editor.</summary>
		public GameObject firstSelectedGameObject { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

		void OnEnable()
		{
			systems.Remove(this);
			systems.Add(this);
		}

		void OnDisable() { systems.Remove(this); }
	}
}
