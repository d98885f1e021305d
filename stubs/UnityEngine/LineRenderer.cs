// Stand-in for UnityEngine.LineRenderer (the Unity engine is the host and is not here): keeps its points.
using System;

namespace UnityEngine {
	public class LineRenderer : Renderer {
		Vector3[] _positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public int positionCount { get { return _positions.Length; } set { Array.Resize(ref _positions, value); } }
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
		public Vector3 GetPosition(int index) { return _positions[index]; }
	}
}
