using UnityEngine;

// Off by default; PlayerPrefs "screen_record_mode" = 1 hides the HUD and overlays for recording the screen.
public static class ScreenRecordMode {
	public static bool IsOne() {
		return PlayerPrefs.GetInt("screen_record_mode", 0) == 1;
	}
}
