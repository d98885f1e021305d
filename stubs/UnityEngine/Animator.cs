// Stand-in for UnityEngine.Animator (the Unity engine is the host and is not here): keeps parameters and fired triggers.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		public readonly List<string> triggers = new List<string>();
		public float speed = 1f;

		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetBool(string name, bool value) { _bools[name] = value; }
		public void SetFloat(string name, float value) { _floats[name] = value; }
		public float GetFloat(string name) { float v; _floats.TryGetValue(name, out v); return v; }
	}
}
