/*
 * Awake keeps the rows of the shared objective collection whose sceneName is the loaded scene and
 * notes those already cleared in saved progress. Update, while the character plays, completes a
 * quest once its counter meets the target and raises onObjectiveCompleted. Completions stay in
 * memory until MarkCompletedObjectivesAsCompleted saves them under the level's id.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelObjectives : MonoBehaviour {
    public static LevelObjectives script;

    public delegate void ObjectiveEvent(Objective o);
    public event ObjectiveEvent onObjectiveCompleted;

    private int _levelId;
    private List<Objective> _objectives = new List<Objective>();
    private List<ObjectiveDTO> _rows = new List<ObjectiveDTO>();
    private List<string> _clearedOnForehand = new List<string>();
    private List<Objective> _completed = new List<Objective>();

    public void Awake()
    {
        script = this;
        string level = Application.loadedLevelName;
        // This needs Levels.script and ProgressManager.script set; GameScene activates the
        // managers before the level object.
        _levelId = Levels.script.getIdForLevel(level);
        ObjectiveCollection collection = PersistentData.getCollection("ObjectiveCollection") as ObjectiveCollection;
        foreach (ObjectiveDTO dto in collection.list)
        {
            if (dto.sceneName != level)
            {
                continue;
            }
            _objectives.Add(new Objective(dto.id));
            _rows.Add(dto);
            if (ProgressManager.script.objectiveProgress.isObjectiveCleared(_levelId, dto.id))
            {
                _clearedOnForehand.Add(dto.id);
            }
        }
    }

    // while the level plays, a quest completes when the character's counter that its id names reaches its target
    public void Update()
    {
        if (Character.script == null || !Character.script.states.isPlaying())
        {
            return;
        }
        foreach (ObjectiveDTO dto in _rows)
        {
            // A quest completed earlier in this play passes again each frame; CompleteObjective's
            // guard stops a second event, so jumps with target 3 fires once, when the counter
            // reaches 3.
            if (!_clearedOnForehand.Contains(dto.id) && GetCounter(dto.id) >= dto.target)
            {
                CompleteObjective(dto.id);
            }
        }
    }

    private int GetCounter(string id)
    {
        switch (id)
        {
            case "pickups":
                return Character.script.pickups;
            case "flips":
                return Character.script.flips;
            case "jumps":
                return Character.script.jumps;
            default:
                // int.MinValue meets only a target of int.MinValue, so rows with other ids
                // complete only through a direct CompleteObjective call.
                return int.MinValue;
        }
    }

    public List<Objective> getAllObjectives()
    {
        return new List<Objective>(_objectives);
    }

    public bool wasObjectiveCompletedOnForehand(Objective o)
    {
        return _clearedOnForehand.Contains(o.getId());
    }

    public void CompleteObjective(string id)
    {
        Objective objective = _objectives.Find(o => o.getId() == id);
        if (objective == null || _completed.Contains(objective))
        {
            return;
        }
        _completed.Add(objective);
        if (onObjectiveCompleted != null)
        {
            onObjectiveCompleted(objective);
        }
    }

    public List<Objective> GetAllCompletedObjectives()
    {
        // Leaves out quests cleared before this play, even if a direct CompleteObjective call
        // added them.
        return _completed.FindAll(o => !wasObjectiveCompletedOnForehand(o));
    }

    /// <summary>
    /// Saves every quest in _completed, including any cleared before this play.
    /// </summary>
    public void MarkCompletedObjectivesAsCompleted()
    {
        foreach (Objective o in _completed)
        {
            ProgressManager.script.objectiveProgress.clearObjective(_levelId, o.getId());
        }
    }

    public int getRemainingObjectivesCount()
    {
        return _objectives.FindAll(o => !wasObjectiveCompletedOnForehand(o) && !_completed.Contains(o)).Count;
    }

    public float getTotalCompletetionRatio()
    {
        if (_objectives.Count == 0)
        {
            return 1f;
        }
        // Quests cleared before count as done: with two quests, one cleared before and none
        // completed now, the ratio is 1 - 1 / 2 = 0.5.
        return 1f - (float)getRemainingObjectivesCount() / _objectives.Count;
    }
}
