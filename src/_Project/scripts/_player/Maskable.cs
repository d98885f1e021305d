using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Groups Transforms that are masked and moved together. setMasked writes one of two stencil
/// comparison values to every renderer under each item.
/// </summary>
public class Maskable : MonoBehaviour
{
	private List<Transform> _items = new List<Transform>();

	public void addItem(Transform item)
	{
		_items.Add(item);
	}

	public void setMasked(bool masked)
	{
		foreach (Transform item in _items)
		{
			foreach (Renderer r in item.GetComponentsInChildren<Renderer>())
			{
				// Reading material gives each renderer its own copy of its material.
				r.material.SetFloat("_StencilComp", masked ? 3f : 8f);
			}
		}
	}

	public void moveBy(Vector3 by, float time, float delay)
	{
		foreach (Transform item in _items)
		{
			// Blendable moves add to other moves running on the same item instead of replacing
			// them.
			item.DOBlendableMoveBy(by, time).SetDelay(delay).SetEase(Ease.InOutSine);
		}
	}
}
