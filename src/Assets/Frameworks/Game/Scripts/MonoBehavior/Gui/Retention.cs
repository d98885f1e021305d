/*
 * Persistent singleton that refills stamina in real time. A start timestamp kept in PlayerPrefs
 * marks the current interval.
 */
using UnityEngine;

public class Retention : MonoBehaviour {

	private const string START_LOCATION = "retention_start";

	public static Retention script;
	public int lightningsInterval = 600;

	public void Awake() {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Start() {
		// Grants points earned while the game was closed as soon as the object starts.
		Update();
	}

	// one stamina per whole interval passed on the clock since the interval started, kept across restarts
	public void Update() {
		long start = GetIntervalStart(), interval = lightningsInterval * System.TimeSpan.TicksPerSecond;
		int passed = (int)((System.DateTime.UtcNow.Ticks - start) / interval);
		if (StaminaManager.script.IsFull()) {
			// While stamina is full the clock restarts each frame, so the next point needs a whole
			// interval after stamina drops.
			start = System.DateTime.UtcNow.Ticks;
		} else if (passed > 0) {
			// Moves the start forward by whole intervals only and keeps the remainder. Example:
			// with a 600 s interval and 1500 s passed, 2 points are added and 300 s carry over.
			start += passed * interval;
			StaminaManager.script.Stamina = Mathf.Min(StaminaManager.script.Stamina + passed, StaminaManager.script.maxStamina);
		}
		PlayerPrefs.SetString(START_LOCATION, start.ToString());
	}

	private long GetIntervalStart() {
		// With nothing saved the current time is used, so a first run begins a fresh interval.
		return long.Parse(PlayerPrefs.GetString(START_LOCATION, System.DateTime.UtcNow.Ticks.ToString()));
	}

	public int GetSecondsLeft() {
		// Example: interval 600 and 450.2 s elapsed gives ceil(149.8) = 150.
		return Mathf.CeilToInt(lightningsInterval - (float)System.TimeSpan.FromTicks(System.DateTime.UtcNow.Ticks - GetIntervalStart()).TotalSeconds);
	}

	public int GetRetentionLightningsInterval() {
		return lightningsInterval;
	}

}
