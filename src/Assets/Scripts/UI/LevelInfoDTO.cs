/// <summary>
/// Serializable data for a level: its scene, id, display name and whether it is free.
/// </summary>
[System.Serializable]
public class LevelInfoDTO {
    public string sceneName;
    public string id;
    public string levelName;
    public bool isFree;
}
