// Stand-in for UnityEngine.SerializeField (the Unity engine is the host and is not here).
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}
}
