// Stand-in for UnityEngine.Random (the Unity engine is the host and is not here).
namespace UnityEngine {
	public static class Random {
		static readonly System.Random rng = new System.Random();
		public static float value => (float)rng.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
