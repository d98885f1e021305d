using UnityEngine;

public class OverlayScore : Overlay
{
}
