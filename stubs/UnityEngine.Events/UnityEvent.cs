// Stand-in for UnityEngine.Events.UnityEvent (the Unity engine is the host and is not here).
using System.Collections.Generic;

namespace UnityEngine.Events {
	public class UnityEvent {
		readonly List<UnityAction> _calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { _calls.Add(call); }
		public void RemoveListener(UnityAction call) { _calls.Remove(call); }
		public void RemoveAllListeners() { _calls.Clear(); }
		public void Invoke() { foreach (UnityAction call in _calls.ToArray()) call(); }
	}
}
