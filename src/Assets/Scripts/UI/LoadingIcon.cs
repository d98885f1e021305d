/*
 * Stores the last awakened instance in script so callers can switch the icon's GameObject on or
 * off.
 */
using UnityEngine;

public class LoadingIcon : MonoBehaviour {

    public static LoadingIcon script;
	// Use this for initialization
	void Awake () {
        script = this;
	}

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
