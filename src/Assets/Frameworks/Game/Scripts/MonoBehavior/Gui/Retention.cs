using UnityEngine;

public class Retention : MonoBehaviour {

	public static Retention script;
	public int lightningsInterval = 600;

	private float _elapsed;

	public void Awake() {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Update() {
		if (StaminaManager.script.IsFull()) {
			_elapsed = 0;
			return;
		}
		_elapsed += Time.deltaTime;
		if (_elapsed >= lightningsInterval) {
			_elapsed -= lightningsInterval;
			StaminaManager.script.Stamina++;
		}
	}

	public int GetSecondsLeft() {
		return Mathf.CeilToInt(lightningsInterval - _elapsed);
	}

	public int GetRetentionLightningsInterval() {
		return lightningsInterval;
	}

}
