/*
 * Tags a hazard with its kind; OverlayDead turns that kind into a message.
 */
using UnityEngine;

public class Danger : MonoBehaviour
{
	public TYPES type;

	public enum TYPES
	{
		SPIKES,
		LASER,
		BOUNDS
	}
}
