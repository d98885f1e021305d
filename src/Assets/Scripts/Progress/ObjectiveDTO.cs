/// <summary>
/// Serializable data for one objective, keyed by scene name and id, with its reward and target.
/// </summary>
[System.Serializable]
public class ObjectiveDTO {
    public string sceneName;
    public string id;
    public string objectiveName;
    public string objectiveDescription;
    public int coinReward;
    public int target;
}
