// Stand-in for Unity's UnityEvent: a list of callbacks that Invoke calls in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();

		public void AddListener(Action call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (Action a in listeners.ToArray())
				a();
		}
	}
}
