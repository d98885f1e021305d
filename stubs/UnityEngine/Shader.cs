// Stand-in for UnityEngine.Shader (the Unity engine is the host and is not here): a named shader, nothing compiled.
namespace UnityEngine {
	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
