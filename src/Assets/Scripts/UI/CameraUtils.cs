/*
 * Returns an active camera whose GameObject name matches exactly, or null if there is none.
 */
using UnityEngine;

public static class CameraUtils {
	public static Camera findCameraByName(string name) {
		foreach (Camera cam in Object.FindObjectsOfType<Camera>()) {
			if (cam.name == name) {
				return cam;
			}
		}
		return null;
	}
}
