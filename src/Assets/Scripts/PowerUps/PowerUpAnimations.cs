/*
 * Scene singleton that reports whether any PowerUpInstantiator in the scene is applying a
 * power-up. It searches the scene on every call.
 */
using UnityEngine;

public class PowerUpAnimations : MonoBehaviour {
	public static PowerUpAnimations script;

	public void Awake() {
		script = this;
	}

	public bool IsApplyingPowerUp() {
		foreach (PowerUpInstantiator instantiator in FindObjectsOfType<PowerUpInstantiator>()) {
			if (instantiator.IsApplying()) {
				return true;
			}
		}
		return false;
	}
}
