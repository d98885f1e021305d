/*
 * Counts frames over roughly one second and turns a low frame rate into a force factor between 1
 * and 2.
 */
using UnityEngine;

public class PerformanceDetect : MonoBehaviour
{
	public static PerformanceDetect script;

	public float referenceFrameRate = 60f;

	private float _correction = 1f;

	private float _time;

	private int _frames;

	public void Awake()
	{
		script = this;
	}

	public void Update()
	{
		_time += Time.deltaTime;
		_frames++;
		if (_time >= 1f)
		{
			// Example: 30 frames in 1 s against a reference of 60 gives 1 + clamp(2 − 1) = 2. At
			// 60 frames or more the factor is 1.
			_correction = 1f + Mathf.Clamp01(referenceFrameRate * _time / _frames - 1f);
			_time = 0f;
			_frames = 0;
		}
	}

	public float getForceCorrection()
	{
		return _correction;
	}
}
