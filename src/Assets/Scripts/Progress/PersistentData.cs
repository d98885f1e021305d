/*
 * Loads a ScriptableObject by name from Resources; the result is null if the asset is missing or
 * of another type.
 */
using UnityEngine;

public static class PersistentData {
    public static ScriptableObject getCollection(string name) {
        return Resources.Load(name) as ScriptableObject;
    }
}
