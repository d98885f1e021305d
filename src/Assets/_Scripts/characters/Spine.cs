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
		_cachedTransform = base.transform;
		_cachedParentTransform = base.transform.parent;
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
		Vector2 b = _cachedTransform.position;
		Vector2 vector = (Vector2)_end.position - b;
		float num = Mathf.Atan2(vector.y, vector.x) * 57.29578f;
		for (int i = 0; i < count; i++)
		{
			Rigidbody2D rigidbody2D = _bodies[i];
			float num2;
			if (i < 1)
			{
				num2 = 1f;
			}
			else
			{
				num2 = 1f - 1f / (float)(_bodies.Count - 1 - 1) * (float)(i - 1);
				num2 -= 0.9f;
				if (num2 < 0f)
				{
					num2 = 0f;
				}
				num2 *= 10f;
			}
			Vector2 vector2 = (Vector2)rigidbody2D.transform.position - b;
			float num3 = Mathf.Atan2(vector2.y, vector2.x) * 57.29578f;
			rigidbody2D.transform.position = b + MathUtils.getForceFromAngle(Mathf.LerpAngle(num3, num, num2), precision);
			b = rigidbody2D.transform.position;
		}
	}

	public bool isFlipped()
	{
		return !(Mathf.Round(_cachedParentTransform.lossyScale.x) == 1f);
	}

	public void setVelocity(Vector2 force, float ratio)
	{
		int count = _bodies.Count;
		for (int i = 0; i < count; i++)
		{
			float num = Mathf.Abs(1f / (float)(count - 1) * (float)i - ratio);
			_bodies[i].position += force * num;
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
		int num = Mathf.CeilToInt(maxLength / precision) + 1;
		for (int i = 0; i < num; i++)
		{
			GameObject gameObject = new GameObject();
			gameObject.name = "link-" + i;
			gameObject.layer = base.gameObject.layer;
			gameObject.transform.parent = _bodiesContainer.transform;
			CircleCollider2D circleCollider2D = gameObject.AddComponent<CircleCollider2D>();
			circleCollider2D.radius = _cachedCollider.radius;
			circleCollider2D.sharedMaterial = _cachedCollider.sharedMaterial;
			circleCollider2D.offset = _cachedCollider.offset;
			Rigidbody2D rigidbody2D = gameObject.AddComponent<Rigidbody2D>();
			rigidbody2D.gravityScale = _cachedRigidbody.gravityScale;
			rigidbody2D.freezeRotation = _cachedRigidbody.freezeRotation;
			rigidbody2D.collisionDetectionMode = _cachedRigidbody.collisionDetectionMode;
			gameObject.transform.position = _cachedTransform.position + new Vector3(-1f * precision * (float)i, 0f);
			_bodies.Add(rigidbody2D);
		}
	}

	private void clearOrderedTrailPts()
	{
		_orderedSpinePts.Clear();
	}

	private void createOrderedTrailPts()
	{
		if (_orderedSpinePts.Count != 0)
		{
			return;
		}
		int count = _bodies.Count;
		float num = 0f;
		Vector2 vector = _cachedTransform.transform.position;
		_orderedSpinePts.Add(vector);
		for (int i = 1; i < count; i++)
		{
			Vector2 vector2 = _bodies[i].transform.position;
			while (Vector2.Distance(vector, vector2) >= precision)
			{
				vector = Vector2.MoveTowards(vector, vector2, precision);
				_orderedSpinePts.Add(vector);
				num += precision;
			}
		}
		if (num < maxLength + 0.4f)
		{
			count = _orderedSpinePts.Count;
			Vector2 vector3 = _orderedSpinePts[count - 2];
			Vector2 vector4 = _orderedSpinePts[count - 1];
			Vector2 vector5 = vector4 - vector3;
			float num2 = Mathf.Atan2(vector5.y, vector5.x) * 57.29578f;
			Vector2 to = vector4;
			while (num < maxLength + 0.4f)
			{
				Vector2 vector6 = to + MathUtils.getForceFromAngle(num2, precision);
				_orderedSpinePts.Add(vector6);
				num += precision;
				to = vector6;
			}
		}
	}

	public SpinePointInfo getPointOnPath(float ratio)
	{
		createOrderedTrailPts();
		float num = _stretchRatio * ratio;
		if (num > 1f)
		{
			num = 1f;
		}
		else if (num < 0f)
		{
			num = 0f;
		}
		SpinePointInfo spinePointInfo = new SpinePointInfo();
		float num2 = maxLength * num;
		int num3 = Mathf.FloorToInt(num2 / precision);
		if (num3 > _orderedSpinePts.Count - 2)
		{
			return new SpinePointInfo();
		}
		float num4 = num2 - (float)num3 * precision;
		float t = 1f / precision * num4;
		Vector2 vector = _orderedSpinePts[num3];
		Vector2 vector2 = _orderedSpinePts[num3 + 1];
		Vector2 vector3 = vector - vector2;
		spinePointInfo.angle = Mathf.Atan2(vector3.y, vector3.x) - (isFlipped() ? 3.1415927f : 0f);
		spinePointInfo.midPos = Vector2.Lerp(vector, vector2, t);
		spinePointInfo.angleDegrees = spinePointInfo.angle * 57.29578f;
		spinePointInfo.flipped = (isFlipped() ? (-1) : 1);
		float num5 = 0.5f;
		float num6 = num5 - ratio;
		if (num6 < 0f)
		{
			num6 = 0f;
		}
		else
		{
			num6 = 1f / num5 * num6;
		}
		float startHeight = getStartHeight();
		float num7 = Mathf.Lerp(startHeight, getCurrentHeight(), num6);
		float d = (0f - num7) * 0.5f;
		float num8 = (Mathf.Sin(Time.timeSinceLevelLoad * 10f + (1f - ratio) * 10f) + 1f) * 0.5f;
		float num9 = wobbleAmount * num8;
		spinePointInfo.botPos = spinePointInfo.midPos + MathUtils.getForceFromAngle(spinePointInfo.angleDegrees + 90f, d);
		spinePointInfo.topPos = spinePointInfo.botPos + MathUtils.getForceFromAngle(spinePointInfo.angleDegrees + 90f, num7 + num9 * (1f - num6));
		return spinePointInfo;
	}

	public float getCurrentHeight()
	{
		float y = mergeToRenderer.sprite.bounds.size.y * _cachedTransform.parent.localScale.y;
		return y;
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
		_tweenerLength = DOTween.To(() => stretchRatio, delegate(float val)
		{
			stretchRatio = val;
		}, stretch, time).SetEase(curve).SetDelay(delay);
	}

	public void changeWobble(float amount, float time, Ease curve, float delay = 0f)
	{
		if (delay == 0f)
		{
			killTweenerWobble();
		}
		_tweenerWobble = DOTween.To(() => wobbleAmount, delegate(float val)
		{
			wobbleAmount = val;
		}, amount, time).SetEase(curve).SetDelay(delay);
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
