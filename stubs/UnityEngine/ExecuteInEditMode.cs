// Stand-in for UnityEngine.ExecuteInEditMode (the Unity engine is the host and is not here).
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}
}
