/*
 * Scene singleton listing the level scene names. A level's id is its index in that array, and a
 * name that is not listed gives -1.
 */
using System;
using UnityEngine;

public class Levels : MonoBehaviour {
    public static Levels script;

    public string[] levels;

    public void Awake() {
        script = this;
    }

    public int getNumOfLevels() {
        return levels.Length;
    }

    public int getIdForLevel(string sceneName) {
        return Array.IndexOf(levels, sceneName);
    }
}
