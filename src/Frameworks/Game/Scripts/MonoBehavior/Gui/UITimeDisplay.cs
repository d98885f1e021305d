/*
 * Persists across scene loads and writes a time into its child named "Text" with one decimal and
 * an "s" suffix, so 12.34 becomes "12.3s".
 */
using UnityEngine;
using UnityEngine.UI;

public class UITimeDisplay : MonoBehaviour {

	private Text _txtRef;

	public void Awake() {
		_txtRef = transform.Find("Text").GetComponent<Text>();
		DontDestroyOnLoad(gameObject);
	}

	public void setTime(float time) {
		_txtRef.text = time.ToString("F1") + "s";
	}

}
