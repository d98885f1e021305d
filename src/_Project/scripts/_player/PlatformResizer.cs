/*
 * Gives each active BoxCollider2D on this object and below the same size, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlatformResizer : MonoBehaviour
{
	public Vector2 size = Vector2.one;

	public void Awake()
	{
		foreach (BoxCollider2D box in GetComponentsInChildren<BoxCollider2D>())
		{
			box.size = size;
		}
	}
}
