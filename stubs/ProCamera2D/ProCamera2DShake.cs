// Stand-in for ProCamera2D's (Luis Pedro Fonseca) shake extension, not served by any registry here: counts shakes.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D {
	public class ProCamera2DShake : MonoBehaviour {
		public int shakes;

		public void Shake() { shakes++; }
	}
}
