/*
 * Persistent singleton that stores the stamina count in PlayerPrefs. Until the value is first
 * written it reads as maxStamina.
 */
using UnityEngine;

public class StaminaManager : MonoBehaviour {

	private const string STAMINA_LOCATION = "stamina";

	public static StaminaManager script;

	public delegate void StaminaEvent(int stamina);
	public event StaminaEvent onStaminaChange;

	public int maxStamina = 5;

	public void Awake() {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public int Stamina {
		get {
			return PlayerPrefs.GetInt(STAMINA_LOCATION, maxStamina);
		}
		set {
			// Negative values are stored as zero; no upper clamp is applied here.
			PlayerPrefs.SetInt(STAMINA_LOCATION, value < 0 ? 0 : value);
			// Listeners receive the value read back after clamping.
			if (onStaminaChange != null) onStaminaChange(Stamina);
		}
	}

	public bool IsFull() {
		return Stamina >= maxStamina;
	}

	public void useStamina(Vector2 from, int amount) {
		Stamina -= amount;
	}

}
