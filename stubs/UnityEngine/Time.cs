// Stand-in for UnityEngine.Time (the Unity engine is the host and is not here).
namespace UnityEngine {
	public static class Time {
		internal static double now, loadedAt;

		public static float time => (float)now;
		public static float timeSinceLevelLoad => (float)(now - loadedAt);
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }

		internal static void Reset() {
			now = loadedAt = 0;
			deltaTime = unscaledDeltaTime = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
