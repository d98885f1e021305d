/*
 * Declares a component whose Start method is empty, so it does no work at runtime.
 */
using UnityEngine;


public class LevelOverlayResolver : MonoBehaviour
{
	public void Start()
	{
		
	}
}
