// Stand-in for UnityEngine.ScriptableObject (the Unity engine is the host and is not here).
using System;

namespace UnityEngine {
	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject {
			T o = (T)Activator.CreateInstance(typeof(T), true);
			EngineLoop.Call(o, "Awake");
			EngineLoop.Call(o, "OnEnable");
			return o;
		}
	}
}
