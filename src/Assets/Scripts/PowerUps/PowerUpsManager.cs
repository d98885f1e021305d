/*
 * Tracks which power-ups are running as a scene-surviving singleton. Activation adds a power-up
 * once, resets its timer and raises an event. Every frame, Update adds elapsed time to each timed
 * power-up and stops the ones whose duration has run out. Stopping removes the power-up from the
 * list and raises the stop event unless told not to. Loading a level stops everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpsManager : MonoBehaviour {
	public static PowerUpsManager script;

	public PowerUp immortal;
	public PowerUp distantPickup;
    public PowerUp coinsx2;
    private List<PowerUp> _activePowerUps = new List<PowerUp>();

	public delegate void PowerUpEvent(PowerUp type);
	public event PowerUpEvent onPowerUpActivated;
	public event PowerUpEvent onPowerUpStopped;

	public void Awake() {
		if (script == null) {
			script = this;
			// The first instance becomes the singleton and survives scene loads; any later one is
			// destroyed.
			DontDestroyOnLoad (this);
		} else {
			Destroy (this);
		}
	}

	public float getCoinsMultiplier() {
		if (isPowerUpActive(coinsx2)) {
			return 2;
		}
		return 1;
	}

	public void OnLevelWasLoaded() {
		stopAllPowerUps();
	}

	public void Update() {
		int size = _activePowerUps.Count;
		PowerUp powerUp;
		for (int i = 0; i < size; i++) {
			powerUp = _activePowerUps [i];
			// A duration of -1 marks a power-up that never runs out and is only stopped
			// explicitly.
			if (powerUp.duration == -1) {
				continue;
			}
			powerUp.activeTime += Time.deltaTime;
			if (powerUp.activeTime >= powerUp.duration) {
				stopActivePowerUp (powerUp);
				// Stopping removes the item at i, which shifts the rest down, so the index and the
				// bound step back to visit the next item.
				i--;
				size--;
			}
		}
	}

    public void activatePowerUp(PowerUp type, Vector2? coinsPos = null) {
		// Activating a power-up that is already active is ignored, so its timer is not restarted.
		if (_activePowerUps.IndexOf (type) != -1)
			return;
		
		type.activeTime = 0;
		type.started ();

		string name = AnalyticsManager.makeEventNameSafe(type.name);


        _activePowerUps.Add (type);
		if (onPowerUpActivated != null) {
			onPowerUpActivated (type);
		}
	}

	public List<PowerUp> getActivePowerUps() {
		// Returns the live list itself, so any change a caller makes alters the manager's state.
		return _activePowerUps;
	}

	public void stopAllPowerUps() {
		while (_activePowerUps.Count > 0) {
			// Each call removes index 0, so the loop ends once the list is empty.
			stopActivePowerUp (_activePowerUps [0], true);
		}
	}

	public void stopActivePowerUp(PowerUp type, bool dispatchStop = true) {
		int index = _activePowerUps.IndexOf (type);
		if (index == -1) {
			return;
		}
		PowerUp powerUp = _activePowerUps[index];
		powerUp.stopped ();
		_activePowerUps.RemoveAt (index);
		if (dispatchStop && onPowerUpStopped != null) {
			onPowerUpStopped (powerUp);
		}
	}

	public bool isPowerUpActive(PowerUp target) {
		return _activePowerUps.IndexOf (target) != -1;
	}
}
