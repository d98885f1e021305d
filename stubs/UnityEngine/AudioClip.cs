// Stand-in for UnityEngine.AudioClip (the Unity engine is the host and is not here): a named clip, no samples.
namespace UnityEngine {
	public class AudioClip : Object {
	}
}
