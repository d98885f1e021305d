// Stand-in for UnityEngine.WaitForSeconds (the Unity engine is the host and is not here).
namespace UnityEngine {
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
