/*
 * Persistent singleton for scene changes. It remembers the id of the last level scene loaded. When
 * a load was requested with notify, it raises onScreenChange after the load with "level" or
 * "levelselector". A scene counts as a level when its name is listed in Levels.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour {
	public const string SELECTOR_SCENE = "levelselector";
	public static ScreenManager script;

	public delegate void ScreenEvent(string state);
	public event ScreenEvent onScreenChange;

	private int _lastPlayedLevelId = -1;
	private bool _notify;

	public void Awake() {
		script = this;
		DontDestroyOnLoad(gameObject);
		// Covers the scene the game starts in, for which no load callback arrives.
		rememberLevel();
	}

	public void OnLevelWasLoaded() {
		rememberLevel();
		if (_notify && onScreenChange != null)
			onScreenChange(isLoadedSceneLevel() ? "level" : "levelselector");
		// The flag is cleared after every load, so one request notifies only once.
		_notify = false;
	}

	private void rememberLevel() {
		// Loading the selector keeps the previous level id.
		if (isLoadedSceneLevel())
			_lastPlayedLevelId = Levels.script.getIdForLevel(Application.loadedLevelName);
	}

	public bool isLoadedSceneLevel() {
		return Levels.script.getIdForLevel(Application.loadedLevelName) != -1;
	}

	public int lastPlayedLevelId() {
		return _lastPlayedLevelId;
	}

	public void gotoScene(string sceneName, bool notify) {
		_notify = notify;
		Application.LoadLevel(sceneName);
	}

	public void reloadScene(bool notify) {
		gotoScene(Application.loadedLevelName, notify);
	}

	public void gotoSelector(bool notify) {
		gotoScene(SELECTOR_SCENE, notify);
	}
}
