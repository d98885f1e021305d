// Stand-in for UnityEngine.Input, set through EngineLoop.SetKey/SetMouseButton (the Unity engine is the host and is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(),
			nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetKey(string name) => GetKey(Code(name));
		public static bool GetKeyDown(string name) => GetKeyDown(Code(name));
		public static bool GetKeyUp(string name) => GetKeyUp(Code(name));
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

		static KeyCode Code(string name) => Enum.TryParse(name.Replace(" ", ""), true, out KeyCode key) ? key
			: throw new ArgumentException("Input Key named: " + name + " is unknown");

		internal static void Set(KeyCode key, bool isDown) {
			if (isDown ? held.Add(key) : held.Remove(key)) (isDown ? nextDown : nextUp).Add(key);
		}
		internal static void BeginFrame() {
			down.UnionWith(nextDown);
			up.UnionWith(nextUp);
			nextDown.Clear();
			nextUp.Clear();
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Clear() {
			foreach (var s in new[] { held, down, up, nextDown, nextUp }) s.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
