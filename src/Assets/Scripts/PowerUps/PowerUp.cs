/*
 * ScriptableObject that holds power-up timing fields. started and stopped only notify their
 * listeners and change no state.
 */
using UnityEngine;

public class PowerUp : ScriptableObject {
	public float duration = -1;
	public float activeTime;

	public delegate void PowerUpEvent();
	public event PowerUpEvent onPowerUpActivated;
	public event PowerUpEvent onPowerUpStopped;

	public void started() {
		if (onPowerUpActivated != null) {
			onPowerUpActivated();
		}
	}

	public void stopped() {
		if (onPowerUpStopped != null) {
			onPowerUpStopped();
		}
	}
}
