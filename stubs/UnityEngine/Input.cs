// Stand-in for UnityEngine.Input, set through EngineLoop.SetKey/SetMouseButton (the Unity engine is the host and is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyDown(string name) => GetKeyDown(Code(name));
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

		/// <summary>
		/// Names must match KeyCode members, so Unity names like "up" throw and "1" parses as value
		/// 1, not Alpha1.
		/// </summary>
		static KeyCode Code(string name) => Enum.TryParse(name.Replace(" ", ""), true, out KeyCode key) ? key
			: throw new ArgumentException("Input Key named: " + name + " is unknown");

		internal static void Set(KeyCode key, bool isDown) {
			if (!isDown) held.Remove(key);
			else if (held.Add(key)) nextDown.Add(key);
		}
		internal static void BeginFrame() {
			down.UnionWith(nextDown);
			nextDown.Clear();
		}
		internal static void EndFrame() { down.Clear(); }
		internal static void Clear() {
			foreach (var s in new[] { held, down, nextDown }) s.Clear();
		}
	}
}
