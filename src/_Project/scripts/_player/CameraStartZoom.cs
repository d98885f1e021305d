/*
 * Optionally starts the camera zoomed out to the level's vertical extent and tweens it back to its
 * configured size over zoomTime. IsZooming reports whether that tween is still running.
 */
using DG.Tweening;
using UnityEngine;

public class CameraStartZoom : MonoBehaviour
{
	public static CameraStartZoom script;

	public bool useWorldStartZoom;

	public float zoomTime = 2f;

	private bool _isZooming;

	public void Awake()
	{
		script = this;
	}

	public void Start()
	{
		if (!useWorldStartZoom)
		{
			return;
		}
		Camera cam = GetComponent<Camera>();
		// The configured size is captured before it is overwritten, so the tween has a target to
		// return to.
		float size = cam.orthographicSize;
		// An orthographic size equal to the bounds' half-height fits the level's full height on
		// screen.
		cam.orthographicSize = LevelInfo.script.bounds.extents.y;
		_isZooming = true;
		DOTween.To(() => cam.orthographicSize, x => cam.orthographicSize = x, size, zoomTime).SetEase(Ease.InOutSine).OnComplete(() => _isZooming = false);
	}

	public bool UsesWorldStartZoom()
	{
		return useWorldStartZoom;
	}

	public bool IsZooming()
	{
		return _isZooming;
	}
}
