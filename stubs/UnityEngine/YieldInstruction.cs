// Stand-in for UnityEngine.YieldInstruction (the Unity engine is the host and is not here).
namespace UnityEngine {
	public class YieldInstruction {
	}
}
