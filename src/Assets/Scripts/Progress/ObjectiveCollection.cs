/*
 * ScriptableObject list of objectives looked up by scene name and id. The lookup returns null when
 * no entry matches both.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveCollection : ScriptableObject {
    public List<ObjectiveDTO> list = new List<ObjectiveDTO>();

    public ObjectiveDTO getItemById(string sceneName, string id) {
        return list.Find(o => o.sceneName == sceneName && o.id == id);
    }
}
