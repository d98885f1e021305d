// Stand-in for UnityEngine.Application (the Unity engine is the host and is not here).
namespace UnityEngine {
	public static class Application {
		/// <summary>
		/// Always true in this stub, unlike Unity, where it is false in the editor outside play
		/// mode.
		/// </summary>
		public static bool isPlaying => true;
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { EngineLoop.LoadLevel(name); }
	}
}
