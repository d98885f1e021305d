// Stand-in for UnityEngine.Resources: serves what was registered as the project's Resources folder (the Unity engine is the host and is not here).
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object obj) { assets[path] = obj; }
		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		internal static void Clear() { assets.Clear(); }
	}
}
