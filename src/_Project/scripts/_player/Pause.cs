using UnityEngine;

/// <summary>
/// Scene singleton holding a paused flag. PauseGame and ResumeGame raise their events only when the
/// state actually changes, so repeated calls do nothing.
/// </summary>
public class Pause : MonoBehaviour
{
	public static Pause script;

	public delegate void PauseEvent();

	public event PauseEvent onPause;

	public event PauseEvent onResume;

	private bool _isPaused;

	public void Awake()
	{
		script = this;
	}

	public void PauseGame()
	{
		if (_isPaused)
		{
			return;
		}
		_isPaused = true;
		if (onPause != null)
		{
			onPause();
		}
	}

	public void ResumeGame()
	{
		if (!_isPaused)
		{
			return;
		}
		_isPaused = false;
		if (onResume != null)
		{
			onResume();
		}
	}

	public bool IsPaused()
	{
		return _isPaused;
	}
}
