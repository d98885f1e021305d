// Stand-in for UnityEngine.Mathf (the Unity engine is the host and is not here).
using System;

namespace UnityEngine {
	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 1f / Deg2Rad;
		public static float Abs(float f) => Math.Abs(f);
		/// <summary>
		/// Here Max takes only floats and Min only ints; Unity has int, float and params overloads
		/// of each.
		/// </summary>
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Round(float f) => (float)Math.Round(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static float Clamp01(float f) => f < 0f ? 0f : f > 1f ? 1f : f;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float LerpAngle(float a, float b, float t) {
			float d = (b - a) % 360f;
			if (d < 0f) d += 360f;
			if (d > 180f) d -= 360f;
			return a + d * Clamp01(t);
		}
	}
}
