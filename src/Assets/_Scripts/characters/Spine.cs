/*
 * Simulates a tail as a chain of physics links and samples points along it. Start builds the links
 * under a separate "links" object. Each Update re-lays every link a fixed precision from the one
 * before and clears the cached path. getPointOnPath rebuilds that path lazily as evenly spaced
 * points, extended straight if short, and returns center, edges and angle for a fraction of the
 * length set by stretchRatio. changeLength and changeWobble tween stretchRatio and wobbleAmount.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Spine : MonoBehaviour
{
	public SpriteRenderer mergeToRenderer;

	private float _startHeight;

	private Transform _cachedTransform;

	private Transform _cachedParentTransform;

	private CircleCollider2D _cachedCollider;

	private Rigidbody2D _cachedRigidbody;

	private float _stretchRatio;

	private float _wobbleAmount;

	private Tweener _tweenerLength;

	private Tweener _tweenerWobble;

	private List<Rigidbody2D> _bodies;

	private GameObject _bodiesContainer;

	private Transform _end;

	public float precision = 0.1f;

	public float maxLength = 3f;

	public float defaultRatio = 0.5f;

	private List<Vector2> _orderedSpinePts = new List<Vector2>();

	public void Start()
	{
		_cachedTransform = transform;
		_cachedParentTransform = transform.parent;
		_cachedCollider = GetComponent<CircleCollider2D>();
		_cachedRigidbody = GetComponent<Rigidbody2D>();
		_end = _cachedTransform.Find("end");
		mergeToRenderer = _cachedTransform.parent.GetComponent<SpriteRenderer>();
		_startHeight = getCurrentHeight();
		stretchRatio = defaultRatio;
		createLinks();
		Pause.script.onPause += OnPause;
		Pause.script.onResume += OnResume;
	}

	private void OnPause()
	{
		_tweenerLength.Pause();
		_tweenerWobble.Pause();
	}

	private void OnResume()
	{
		_tweenerLength.Play();
		_tweenerWobble.Play();
	}

	public void OnDestroy()
	{
		Pause.script.onPause -= OnPause;
		Pause.script.onResume -= OnResume;
		// The link container is not a child of this object, so it is destroyed here explicitly.
		Destroy(_bodiesContainer);
	}

	public void Update()
	{
		updateLinks();
		clearOrderedTrailPts();
	}

	private void updateLinks()
	{
		int count = _bodies.Count;
		Vector2 previous = _cachedTransform.position;
		Vector2 toEnd = (Vector2)_end.position - previous;
		float endAngle = Mathf.Atan2(toEnd.y, toEnd.x) * Mathf.Rad2Deg;
		for (int i = 0; i < count; i++)
		{
			Rigidbody2D link = _bodies[i];
			float straighten;
			// The first link aligns fully with the direction to "end". Later links use 1 -
			// (i-1)/(count-2), minus 0.9, floored at 0 and times 10, so only the first tenth of
			// the chain bends toward end. Example: with 32 links, link 2 gets (1 - 1/30 - 0.9) *
			// 10 ≈ 0.67.
			if (i < 1)
			{
				straighten = 1f;
			}
			else
			{
				straighten = 1f - 1f / (_bodies.Count - 1 - 1) * (i - 1);
				straighten -= 0.9f;
				if (straighten < 0f)
				{
					straighten = 0f;
				}
				straighten *= 10f;
			}
			Vector2 fromPrevious = (Vector2)link.transform.position - previous;
			float linkAngle = Mathf.Atan2(fromPrevious.y, fromPrevious.x) * Mathf.Rad2Deg;
			// Placing each link exactly precision from the previous one keeps the chain length
			// fixed whatever the physics did.
			link.transform.position = previous + MathUtils.getForceFromAngle(Mathf.LerpAngle(linkAngle, endAngle, straighten), precision);
			previous = link.transform.position;
		}
	}

	public bool isFlipped()
	{
		// Rounds world scale x and compares it with 1, so a mirrored parent (x = -1) counts as
		// flipped.
		return Mathf.Round(_cachedParentTransform.lossyScale.x) != 1f;
	}

	public void setVelocity(Vector2 force, float ratio)
	{
		int count = _bodies.Count;
		for (int i = 0; i < count; i++)
		{
			// The weight is how far link i's fraction along the chain lies from ratio. With ratio
			// 1, the first link gets weight 1 and the last gets 0.
			float weight = Mathf.Abs(1f / (count - 1) * i - ratio);
			_bodies[i].position += force * weight;
		}
	}

	private void setGravityScale(float scale)
	{
		int count = _bodies.Count;
		for (int i = 0; i < count; i++)
		{
			_bodies[i].gravityScale = scale;
		}
	}

	private void createLinks()
	{
		_bodies = new List<Rigidbody2D>();
		_bodiesContainer = new GameObject();
		_bodiesContainer.name = "links";
		// Creates one link per precision step along maxLength plus one, laid out leftward from the
		// spine's position.
		int linkCount = Mathf.CeilToInt(maxLength / precision) + 1;
		for (int i = 0; i < linkCount; i++)
		{
			GameObject link = new GameObject();
			link.name = "link-" + i;
			link.layer = gameObject.layer;
			link.transform.parent = _bodiesContainer.transform;
			CircleCollider2D linkCollider = link.AddComponent<CircleCollider2D>();
			linkCollider.radius = _cachedCollider.radius;
			linkCollider.sharedMaterial = _cachedCollider.sharedMaterial;
			linkCollider.offset = _cachedCollider.offset;
			Rigidbody2D linkBody = link.AddComponent<Rigidbody2D>();
			linkBody.gravityScale = _cachedRigidbody.gravityScale;
			linkBody.freezeRotation = _cachedRigidbody.freezeRotation;
			linkBody.collisionDetectionMode = _cachedRigidbody.collisionDetectionMode;
			link.transform.position = _cachedTransform.position + new Vector3(-1f * precision * i, 0f);
			_bodies.Add(linkBody);
		}
	}

	private void clearOrderedTrailPts()
	{
		_orderedSpinePts.Clear();
	}

	private void createOrderedTrailPts()
	{
		// Built at most once per frame: Update clears the list after updateLinks, and the next
		// getPointOnPath call refills it.
		if (_orderedSpinePts.Count != 0)
		{
			return;
		}
		int count = _bodies.Count;
		float length = 0f;
		Vector2 point = _cachedTransform.position;
		_orderedSpinePts.Add(point);
		for (int i = 1; i < count; i++)
		{
			Vector2 linkPos = _bodies[i].transform.position;
			// Steps toward each link in increments of precision, so the points are evenly spaced;
			// a leftover under precision carries into the walk toward the next link.
			while (Vector2.Distance(point, linkPos) >= precision)
			{
				point = Vector2.MoveTowards(point, linkPos, precision);
				_orderedSpinePts.Add(point);
				length += precision;
			}
		}
		// Pads the path straight along its last direction until it reaches maxLength + 0.4, so
		// sampling near the end still finds two points.
		if (length < maxLength + 0.4f)
		{
			count = _orderedSpinePts.Count;
			Vector2 last = _orderedSpinePts[count - 1];
			Vector2 direction = last - _orderedSpinePts[count - 2];
			float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
			while (length < maxLength + 0.4f)
			{
				Vector2 next = last + MathUtils.getForceFromAngle(angle, precision);
				_orderedSpinePts.Add(next);
				length += precision;
				last = next;
			}
		}
	}

	public SpinePointInfo getPointOnPath(float ratio)
	{
		createOrderedTrailPts();
		// Example: stretchRatio 0.5 and ratio 0.5 give pathRatio 0.25; with maxLength 3 and
		// precision 0.1 that is distance 0.75, index 7 and t 0.5, the midpoint of points 7 and 8.
		float pathRatio = _stretchRatio * ratio;
		if (pathRatio > 1f)
		{
			pathRatio = 1f;
		}
		else if (pathRatio < 0f)
		{
			pathRatio = 0f;
		}
		SpinePointInfo spinePointInfo = new SpinePointInfo();
		float distance = maxLength * pathRatio;
		int index = Mathf.FloorToInt(distance / precision);
		// Past the last segment, an empty SpinePointInfo is returned with zero positions and
		// flipped 1.
		if (index > _orderedSpinePts.Count - 2)
		{
			return new SpinePointInfo();
		}
		float remainder = distance - index * precision;
		float t = 1f / precision * remainder;
		Vector2 from = _orderedSpinePts[index];
		Vector2 to = _orderedSpinePts[index + 1];
		Vector2 backwards = from - to;
		// The angle points back along the path toward the body; π is subtracted when the spine is
		// flipped.
		spinePointInfo.angle = Mathf.Atan2(backwards.y, backwards.x) - (isFlipped() ? Mathf.PI : 0f);
		spinePointInfo.midPos = Vector2.Lerp(from, to, t);
		spinePointInfo.angleDegrees = spinePointInfo.angle * Mathf.Rad2Deg;
		spinePointInfo.flipped = (isFlipped() ? (-1) : 1);
		float taperEnd = 0.5f;
		// Taper is 1 at ratio 0 and falls linearly to 0 at ratio 0.5. Height therefore goes from
		// the current height at the front to the start height from halfway on. Wobble is scaled by
		// 1 - taper, so it is absent at the front and full past halfway.
		float taper = taperEnd - ratio;
		if (taper < 0f)
		{
			taper = 0f;
		}
		else
		{
			taper = 1f / taperEnd * taper;
		}
		float startHeight = getStartHeight();
		float height = Mathf.Lerp(startHeight, getCurrentHeight(), taper);
		float bottomOffset = -height * 0.5f;
		// The wave stays in the range 0–1 and shifts with both time and ratio, so the wobble
		// travels along the tail.
		float wave = (Mathf.Sin(Time.timeSinceLevelLoad * 10f + (1f - ratio) * 10f) + 1f) * 0.5f;
		float wobble = wobbleAmount * wave;
		spinePointInfo.botPos = spinePointInfo.midPos + MathUtils.getForceFromAngle(spinePointInfo.angleDegrees + 90f, bottomOffset);
		spinePointInfo.topPos = spinePointInfo.botPos + MathUtils.getForceFromAngle(spinePointInfo.angleDegrees + 90f, height + wobble * (1f - taper));
		return spinePointInfo;
	}

	public float getCurrentHeight()
	{
		return mergeToRenderer.sprite.bounds.size.y * _cachedTransform.parent.localScale.y;
	}

	public float getStartHeight()
	{
		return _startHeight;
	}

	public void changeLength(float stretch, float time, Ease curve, float delay = 0f)
	{
		if (delay == 0f)
		{
			killTweenerLength();
		}
		_tweenerLength = DOTween.To(() => stretchRatio, val => stretchRatio = val, stretch, time).SetEase(curve).SetDelay(delay);
	}

	public void changeWobble(float amount, float time, Ease curve, float delay = 0f)
	{
		if (delay == 0f)
		{
			killTweenerWobble();
		}
		_tweenerWobble = DOTween.To(() => wobbleAmount, val => wobbleAmount = val, amount, time).SetEase(curve).SetDelay(delay);
	}

	public void killTweenerLength()
	{
		if (_tweenerLength != null)
		{
			_tweenerLength.Kill();
			_tweenerLength = null;
		}
	}

	public void killTweenerWobble()
	{
		if (_tweenerWobble != null)
		{
			_tweenerWobble.Kill();
			_tweenerWobble = null;
		}
	}

	public float getDefaultSize()
	{
		return maxLength * defaultRatio;
	}

	public float stretchRatio
	{
		get
		{
			return _stretchRatio;
		}
		set
		{
			_stretchRatio = value;
		}
	}

	public float wobbleAmount
	{
		get
		{
			return _wobbleAmount;
		}
		set
		{
			_wobbleAmount = value;
		}
	}
}
