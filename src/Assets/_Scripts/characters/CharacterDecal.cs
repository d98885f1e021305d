/*
 * Tints the character's decal material with DOTween: it detaches from its parent after registering
 * with a Maskable two levels up if one exists, fades to color1 when the entrance raises
 * onMaskableOutOfEntrance, and colorize plays a yoyo pulse between two colors.
 */
using DG.Tweening;
using UnityEngine;

public class CharacterDecal : MonoBehaviour
{
	public AnimationCurve curveYoyo;

	public Color color1;

	public Color color2;

	private Material _material;

	private Entrance _entrance;

	public void Awake()
	{
		if (transform.parent != null && transform.parent.parent != null)
		{
			Maskable maskable = transform.parent.parent.GetComponent<Maskable>();
			if (maskable != null)
			{
				maskable.addItem(transform);
			}
		}
		transform.parent = null;
		_entrance = GameObject.FindWithTag("entrance").GetComponent<Entrance>();
		_entrance.onMaskableOutOfEntrance += setStartColor;
		_material = GetComponent<MeshRenderer>().material;
	}

	public void setStartColor()
	{
		// Unsubscribes first, so the fade to color1 runs only on the first event.
		_entrance.onMaskableOutOfEntrance -= setStartColor;
		_material.DOColor(color1, 0.5f).SetEase(Ease.InOutSine);
	}

	public void colorize(Color fromColor, Color toColor, int loops = 1, AnimationCurve curve = null, float speedToNewColor = 0.2f, float curveTime = 1f)
	{
		if (curve == null)
		{
			curve = curveYoyo;
		}
		_material.DOColor(fromColor, speedToNewColor).SetEase(Ease.InOutSine);
		_material.DOColor(toColor, curveTime).SetDelay(speedToNewColor).SetEase(curve)
			.SetLoops(loops, LoopType.Yoyo);
	}
}
