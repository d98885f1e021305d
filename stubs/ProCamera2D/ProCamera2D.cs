// Stand-in for ProCamera2D (Luis Pedro Fonseca), not served by any registry here: the camera rig's entry point.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D {
	public class ProCamera2D : MonoBehaviour {
		static ProCamera2D _instance;

		public static ProCamera2D Instance {
			get {
				if (_instance == null) _instance = FindObjectOfType<ProCamera2D>();
				return _instance;
			}
		}

		void Awake() { _instance = this; }
	}
}
