/*
 * Shows or hides its GameObject. Off also cancels a pending Invoke of On.
 */
using UnityEngine;

public class PowerUpEffect : MonoBehaviour {
	public void On() {
		gameObject.SetActive(true);
	}

	public void Off() {
		CancelInvoke("On");
		gameObject.SetActive(false);
	}

	public void CharacterExit() {
		Off();
	}
}
