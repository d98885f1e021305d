/*
 * Drives the horn-tip glow through one tweened color, _tweenedColor. Update copies that color each
 * frame onto a per-instance light material, the glow sprites and the tip sprites, and adds random
 * alpha flicker while the lights are on. A coroutine jitters both lights' offsets.
 * _colorChangesAllowed acts as a lock: flashColor and Die set it after starting their tween, so
 * later requests are ignored until a delayed Invoke releases it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class HornLights : MonoBehaviour
{
	public Material lightMaterial;

	public float flickerAmount = 0.1f;

	public float flickerTime = 0.2f;

	public float alphaFlicker = 0.02f;

	public float lightRadius = 10f;

	public Color[] colors;

	[SerializeField]
	private CharacterBehaviour _character;

	private Entrance _entrance;

	public SpriteRenderer leftHornTip;

	public SpriteRenderer rightHornTip;

	public SpriteRenderer leftHornSpriteLight;

	public SpriteRenderer rightHornSpriteLight;

	public DynamicLight leftLight;

	public DynamicLight rightLight;

	private WorldOffsetFromPoint _leftOffset;

	private WorldOffsetFromPoint _rightOffset;

	private Color _tweenedColor = Color.clear;

	private float _lastLightRadius;

	private bool _isOn;

	private bool _colorChangesAllowed = true;

	private bool _hornOpacity = true;

	public void Awake()
	{
		_leftOffset = leftLight.GetComponent<WorldOffsetFromPoint>();
		_rightOffset = rightLight.GetComponent<WorldOffsetFromPoint>();
		// Clones the material, so tinting this character's two lights leaves the shared asset
		// untouched.
		lightMaterial = new Material(lightMaterial);
		leftLight.LightMaterial = lightMaterial;
		rightLight.LightMaterial = lightMaterial;
		leftLight.transform.parent = null;
		rightLight.transform.parent = null;
		_entrance = GameObject.FindWithTag("entrance").GetComponent<Entrance>();
		_entrance.onMaskableOutOfEntrance += returnToStartColor;
		turnOffHorns(0f);
	}

	private void UpdateLightRadius()
	{
		leftLight.LightRadius = lightRadius;
		rightLight.LightRadius = lightRadius;
	}

	public void Start()
	{
		StartCoroutine("flickerLights");
		leftLight.gameObject.SetActive(true);
		rightLight.gameObject.SetActive(true);
	}

	public void flashColor(int color)
	{
		changeToColor(color, 0.3f);
		// Set after changeToColor so the flash itself starts; later requests are dropped for 0.3 s
		// until returnToStartColor reopens the lock.
		_colorChangesAllowed = false;
		Invoke("returnToStartColor", 0.3f);
	}

	public void changeToColor(int color, float time = 0.3f, bool fullHornOpacity = true, Ease ease = Ease.OutQuad)
	{
		if (!_colorChangesAllowed)
		{
			return;
		}
		// With fullHornOpacity true, _hornOpacity is false and Update draws the tip sprites at
		// alpha 1. With false, the tips fade with the tweened alpha, as turnOffHorns uses.
		_hornOpacity = !fullHornOpacity;
		// Targeting this lets CancelAllInvokesAndTweens stop it with DOTween.Kill(this).
		DOTween.To(() => _tweenedColor, x => _tweenedColor = x, colors[color], time).SetEase(ease).SetTarget(this);
		_isOn = true;
	}

	public void changeToColor(Color color, float time = 0.3f, bool fullHornOpacity = true, Ease ease = Ease.OutQuad)
	{
		if (!_colorChangesAllowed)
		{
			return;
		}
		_hornOpacity = !fullHornOpacity;
		DOTween.To(() => _tweenedColor, x => _tweenedColor = x, color, time).SetEase(ease).SetTarget(this);
		_isOn = true;
	}

	public void Die()
	{
		transform.parent = null;
		CancelAllInvokesAndTweens();
		changeToColor(5, 0.2f);
		// Locks after the death color starts; DieTurnOff unlocks just long enough to start the
		// fade-out, then relocks so nothing relights the horns.
		_colorChangesAllowed = false;
		Invoke("DieTurnOff", 0.2f);
	}

	public void DieTurnOff()
	{
		_colorChangesAllowed = true;
		turnOffHorns();
		_colorChangesAllowed = false;
	}

	public void returnToStartColor()
	{
		_colorChangesAllowed = true;
		changeToColor(0, 0.2f);
		_entrance.onMaskableOutOfEntrance -= returnToStartColor;
	}

	private void CancelAllInvokesAndTweens()
	{
		CancelInvoke();
		_colorChangesAllowed = true;
		DOTween.Kill(this);
	}

	public void OnDestroy()
	{
		_entrance.onMaskableOutOfEntrance -= returnToStartColor;
	}

	public void turnOffHorns(float time = 0.2f)
	{
		CancelAllInvokesAndTweens();
		// Keeps the current RGB and tweens only alpha to 0, so the lights fade without shifting
		// hue.
		Color color = new Color(_tweenedColor.r, _tweenedColor.g, _tweenedColor.b, 0f);
		changeToColor(color, time, false, Ease.InQuad);
		// Cleared after changeToColor has set it true, so Update adds no flicker during the fade.
		_isOn = false;
	}

	public void Update()
	{
		Color color = new Color(_tweenedColor.r, _tweenedColor.g, _tweenedColor.b, _tweenedColor.a);
		if (_isOn)
		{
			// Example: alpha 0.5 with alphaFlicker 0.02 gives a random alpha in 0.48–0.52, then
			// clamped to 0–1.
			float alpha = UnityEngine.Random.Range(color.a - alphaFlicker, color.a + alphaFlicker);
			alpha = Mathf.Clamp01(alpha);
			color.a = alpha;
		}
		// Pushes lightRadius to both lights only when it differs from the value last applied.
		if (_lastLightRadius != lightRadius)
		{
			UpdateLightRadius();
			_lastLightRadius = lightRadius;
		}
		lightMaterial.color = color;
		leftHornSpriteLight.color = color;
		rightHornSpriteLight.color = color;
		if (!_hornOpacity)
		{
			color.a = 1f;
		}
		leftHornTip.color = color;
		rightHornTip.color = color;
	}

	/// <summary>
	/// Loops for the component's lifetime, picking new offsets within ±flickerAmount/2 per axis
	/// every flickerTime seconds, e.g. ±0.05 with the default 0.1.
	/// </summary>
	private IEnumerator flickerLights()
	{
		while (true)
		{
			float leftFlickerX = UnityEngine.Random.Range(-flickerAmount * 0.5f, flickerAmount * 0.5f);
			float leftFlickerY = UnityEngine.Random.Range(-flickerAmount * 0.5f, flickerAmount * 0.5f);
			float rightFlickerX = UnityEngine.Random.Range(-flickerAmount * 0.5f, flickerAmount * 0.5f);
			float rightFlickerY = UnityEngine.Random.Range(-flickerAmount * 0.5f, flickerAmount * 0.5f);
			_leftOffset.offset = new Vector3(leftFlickerX, leftFlickerY);
			_rightOffset.offset = new Vector3(rightFlickerX, rightFlickerY);
			yield return new WaitForSeconds(flickerTime);
		}
	}
}
