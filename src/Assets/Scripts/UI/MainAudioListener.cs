/*
 * Saves AudioListener.volume in PlayerPrefs and applies it again in Awake, defaulting to 1 on the
 * first run.
 */
using UnityEngine;

public class MainAudioListener : MonoBehaviour {

    public static MainAudioListener script;

    // Use this for initialization
    public void Awake () {
        script = this;
        SetVolume(GetVolume());
	}
    
    public void SetVolume(float value)
    {
        AudioListener.volume = value;
        PlayerPrefs.SetFloat("main_volume",value);
        // The separate flag lets a saved volume of 0 be told apart from no saved value, since
        // GetFloat also returns 0 for a missing key.
        PlayerPrefs.SetInt("main_volume_was_set",1);
    }

    public float GetVolume()
    {
        if (PlayerPrefs.GetInt("main_volume_was_set") == 1)
        {
            return PlayerPrefs.GetFloat("main_volume");
        }

        return 1f;
    }
}
