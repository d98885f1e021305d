/*
 * ScriptableObject list of level data found by scene name and id. The lookup returns null when no
 * entry matches both.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelInfoCollection : ScriptableObject {
    public List<LevelInfoDTO> list = new List<LevelInfoDTO>();

    public LevelInfoDTO getItemById(string sceneName, string id) {
        return list.Find(o => o.sceneName == sceneName && o.id == id);
    }
}
