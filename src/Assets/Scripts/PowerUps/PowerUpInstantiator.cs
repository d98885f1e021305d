/*
 * Links one power-up to its on-screen effect and ray. Activation shows the ray, marks the power-up
 * as applying and turns the effect on one second later. The ray's animation-done event clears that
 * flag and resumes the game once no apply animation is running. Stop and character-exit events
 * pass straight through to the effect.
 */
using UnityEngine;

public class PowerUpInstantiator : MonoBehaviour {
	public PowerUp powerUp;
	private GameObject _container;
	public Character character;
	public PowerUpEffect effect;
	public PowerUpRay powerUpRay;
	private bool _isApplying = false;

	public void Awake() {
		// The effect starts hidden and is only switched on by the delayed call in On.
		effect.gameObject.SetActive(false);
	}

	// Use this for initialization
	public void Start () {
		powerUp.onPowerUpActivated += On;
		powerUp.onPowerUpStopped += Off;
		// Subscriptions are made in Start and undone one for one in OnDestroy, so these four
		// references must still be set when the object is destroyed.
		character.onBeforeExit += CharacterExit;

        powerUpRay.onAnimationDone += OnApplyAnimationDone;
	}

	public void OnDestroy() {
		powerUp.onPowerUpActivated -= On;
		powerUp.onPowerUpStopped -= Off;
		character.onBeforeExit -= CharacterExit;

        powerUpRay.onAnimationDone -= OnApplyAnimationDone;
	}

	private void On() {
		// Unity's Invoke calls the effect's On method by name after a 1 second delay.
		effect.Invoke("On", 1);
		_isApplying = true;
		powerUpRay.gameObject.SetActive(true);
	}

	private void OnApplyAnimationDone() {
		_isApplying = false;
        // Another power-up may still be animating, so the game stays paused until none is.
        if(!PowerUpAnimations.script.IsApplyingPowerUp())
            Pause.script.ResumeGame();
	}

	private void Off() {
		effect.Off();
	}

	public bool IsApplying() {
		return _isApplying;
	}

	private void CharacterExit() {
		effect.CharacterExit();
	}
}
