/*
 * Serializable entry that pairs an objective id with a small sprite and a large indicator.
 */
using UnityEngine;

[System.Serializable]
public class ObjectiveVisual {
    public string id;
    public Sprite smallImage;
    public ObjectiveLargeIndicator largeIndicator;
}
