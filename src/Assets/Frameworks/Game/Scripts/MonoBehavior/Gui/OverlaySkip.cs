/*
 * Raises onLevelSkipped, if anyone subscribed, and then closes the box.
 */
using UnityEngine;

public class OverlaySkip : OverlayBox {
	
	public delegate void LevelSkipped();
	public LevelSkipped onLevelSkipped;
	
	public void SkipLevel() {
		if (onLevelSkipped != null) onLevelSkipped();
		close();
	}

}
