// Stand-in for UnityEngine.HeaderAttribute (the Unity engine is the host and is not here).
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute {
		public readonly string header;

		public HeaderAttribute(string header) { this.header = header; }
	}
}
