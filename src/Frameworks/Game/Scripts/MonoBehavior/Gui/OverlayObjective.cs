using UnityEngine;

/// <summary>
/// An alert overlay that adds nothing to OverlayAlert.
/// </summary>
public class OverlayObjective : OverlayAlert {

}
