// Stand-in for UnityEngine.Behaviour (the Unity engine is the host and is not here).
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool enabledRaw = true;

		public bool enabled {
			get { return enabledRaw; }
			set {
				if (enabledRaw == value) return;
				enabledRaw = value;
				if (awoken && !go.prefab && go.activeInHierarchy) EngineLoop.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}
}
