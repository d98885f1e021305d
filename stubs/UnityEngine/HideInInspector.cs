// Stand-in for UnityEngine.HideInInspector (the Unity engine is the host and is not here).
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}
}
