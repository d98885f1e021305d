/*
 * Death overlay that sets its message from the Danger type; any other value gets a generic line.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayDead : Overlay
{
	public Text dieText;

	public void SetDieText(Danger.TYPES type)
	{
		switch (type)
		{
		case Danger.TYPES.SPIKES:
			dieText.text = "Ouch, spikes!";
			break;
		case Danger.TYPES.LASER:
			dieText.text = "Fried by a laser!";
			break;
		case Danger.TYPES.BOUNDS:
			dieText.text = "Lost in the void!";
			break;
		default:
			dieText.text = "You died!";
			break;
		}
	}
}
