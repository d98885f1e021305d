/*
 * Controls one end of a laser. It switches its center, its arc colours (0.3 s tweens) and its beam
 * together, and places itself so it faces the other end.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class LaserEnd : MonoBehaviour, ISwitchable
{
    public Color onColor;
    public Color onDetailColor;
    public Color offColor;
    public Color offDetailColor;
    public SpriteRenderer arc;
    public SpriteRenderer arcDetails;
    public LaserCenter center;
    public LaserBeam beam;

	public void TurnOn()
	{
        center.TurnOn();
        arc.DOColor(onColor,0.3f);
        arcDetails.DOColor(onDetailColor,0.3f);
        beam.TurnOn();
	}
	
	public void TurnOff()
	{
        center.TurnOff();
        arc.DOColor(offColor, 0.3f);
        arcDetails.DOColor(offDetailColor, 0.3f);
        beam.TurnOff();
	}

    public void Position(Vector3 position, Vector3 lookAtPosition)
    {
        transform.position = position;
        LookAt(lookAtPosition);

        // In the editor each beam is drawn to half the gap, so the beams of the two ends meet in
        // the middle.
        if (!Application.isPlaying) //in editor
            beam.SetBeamLength(Vector3.Distance(position, lookAtPosition)*0.5f);
    }

    void LookAt(Vector3 lookAt)
    {
        // Casting to Vector2 drops Z, so the end turns only within the XY plane.
        Vector3 dir = (Vector2)lookAt-(Vector2)transform.position;
        dir.Normalize();
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        Quaternion rot = new Quaternion();
        rot.eulerAngles = new Vector3(0,0,angle);
        transform.rotation = rot;
    }
}
