/*
 * Swaps the off and on containers and switches the ambient effect to match.
 */
using UnityEngine;

public class LaserCenter : MonoBehaviour, ISwitchable
{
	public GameObject offContainer;
	public GameObject onContainer;

	public LaserAmbient ambient;
	public LaserBeam beam;
	
	public void TurnOn()
	{
		offContainer.SetActive(false);
		onContainer.SetActive(true);
		ambient.TurnOn();
	}
	
	public void TurnOff()
	{
		offContainer.SetActive(true);
		onContainer.SetActive(false);
		ambient.TurnOff();
	}
}
