/*
 * Plays a one-shot ray whose height follows a sine arch from 0 up to 1 and back over duration
 * seconds. It then hides itself and raises onAnimationDone.
 */
using UnityEngine;

public class PowerUpRay : MonoBehaviour {
	public float duration = 1f;
	private float _time;

	public delegate void RayEvent();
	public event RayEvent onAnimationDone;

	public void Update() {
		_time += Time.deltaTime;
		float ratio = Mathf.Clamp01(_time / duration);
		transform.localScale = new Vector3(1, Mathf.Sin(ratio * Mathf.PI), 1);
		if (ratio < 1) {
			return;
		}
		// Resetting the timer lets the ray play from the start when it is reactivated.
		_time = 0;
		gameObject.SetActive(false);
		if (onAnimationDone != null) {
			onAnimationDone();
		}
	}
}
