// Stand-in for UnityEngine.Events.UnityEvent<T0> (the Unity engine is the host and is not here).
using System.Collections.Generic;

namespace UnityEngine.Events {
	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { _calls.Remove(call); }
		public void RemoveAllListeners() { _calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in _calls.ToArray()) call(arg0); }
	}
}
