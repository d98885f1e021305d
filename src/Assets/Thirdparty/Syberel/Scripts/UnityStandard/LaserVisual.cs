/*
 * Keeps both laser ends at the Laser's start and end points, facing each other, with the beam
 * sound at the midpoint; ExecuteInEditMode makes this run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LaserVisual : MonoBehaviour, ISwitchable
{
	private Laser _laser;

	
	public LaserEnd startBlock;
	public LaserEnd endBlock;

	[SerializeField]
	private AudioSource _beamSound;

	private void Awake()
	{
		_laser = GetComponent<Laser>();
	}

	private void Update()
	{
		PositionEnds();
	}

	private void Start()
	{
		PositionEnds();
	}
	
	private void PositionEnds()
	{
		startBlock.Position(_laser.start.position, _laser.end.position);
		endBlock.Position(_laser.end.position, _laser.start.position);
		_beamSound.transform.position = Vector3.Lerp(_laser.start.position,_laser.end.position,0.5f);
	}

	public void ResetBeams()
	{
		// Restores the unblocked state with each beam spanning half the distance, so ends 6 apart
		// get 3 units each.
		float dist = Vector3.Distance(_laser.start.position, _laser.end.position) * 0.5f;
		startBlock.beam.SetBeamLength(dist);
		endBlock.beam.SetBeamLength(dist);
		startBlock.beam.SetAsClear();
		endBlock.beam.SetAsClear();
	}

	public void TurnOn()
	{
		// In the editor TurnOn skips the sound and only switches the ends.
		if (Application.isPlaying) _beamSound.Play();
		startBlock.TurnOn();
		endBlock.TurnOn();
	}

	public void TurnOff()
	{
		_beamSound.Stop();
		startBlock.TurnOff();
		endBlock.TurnOff();
	}
}
