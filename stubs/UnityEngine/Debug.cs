// Stand-in for UnityEngine.Debug, writing to the console (the Unity engine is the host and is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Debug {
		public static readonly List<string> logged = new List<string>();

		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }

		static void Write(string line) {
			logged.Add(line);
			Console.WriteLine(line);
		}
	}
}
