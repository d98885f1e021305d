/*
 * Scene singleton holding objective visuals. getFromId returns the first entry with that id, or
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectiveVisuals : MonoBehaviour {
    public static ObjectiveVisuals script;

    public List<ObjectiveVisual> visuals = new List<ObjectiveVisual>();

    public void Awake()
    {
        script = this;
    }

    public ObjectiveVisual getFromId(string id)
    {
        return visuals.Find(v => v.id == id);
    }
}
