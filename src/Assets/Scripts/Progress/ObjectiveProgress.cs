/*
 * Saves objective and lock-gate progress. A cleared objective is a boolean under
 * "pm_progress_cleared_<levelId>_<objectiveId>", and a separate running total counts cleared
 * objectives. Each gate has a boolean under "lock_opened_<id>". Reset and clear go through the
 * objectives in the persisted ObjectiveCollection, either removing every cleared flag or setting
 * them all. Both send a single update event afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveProgress : Progress {
    /* LOCATIONS */
    private const string PROGRESS_LOCATION = "pm_progress_";
    private const string PROGRESS_CLEARED = "pm_progress_cleared_";
    private const string PROGRESS_NUM_OF_CLEARED = "pm_progress_numofcleared_";

    private const string LOCKGATE_OPENED = "lock_opened_";

    /// <summary>
    /// Lock items register themselves here at runtime; only these are reset by
    /// clearOpenedLockGates.
    /// </summary>
    private List<LSLockItem> _locks = new List<LSLockItem>();

    public ObjectiveProgress(ProgressManager manager) : base(manager) {
        // These key prefixes are registered with the save system's rules when the object is built.
        SaveDataManager.getSystem().rules.addRule(new RuleTrueOverFalse(PROGRESS_CLEARED));
        SaveDataManager.getSystem().rules.addRule(new RuleCount(PROGRESS_NUM_OF_CLEARED));
        SaveDataManager.getSystem().rules.addRule(new RuleTrueOverFalse(LOCKGATE_OPENED));
    }

    public event ProgressManager.ProgressEvent onObjectiveUpdated;

    public void clearObjective(int lvlId, string objectiveId) {
        // The total goes up only on the first clear, so clearing the same objective twice counts
        // once. For example, level 3 with objective "a" writes "pm_progress_cleared_3_a".
        if (!isObjectiveCleared(lvlId, objectiveId)) {
            SaveDataManager.getSystem().setBoolean(PROGRESS_CLEARED + lvlId + "_" + objectiveId, true);
            incrementObjectivesCleared();
        }
    }

    public void clearObjective(string lvlName, string objectiveId) {
        clearObjective(Levels.script.getIdForLevel(lvlName), objectiveId);
    }

    public void lockObjective(int lvlId, string objectiveId) {
        // Only the flag is removed; the cleared total is not reduced, so reset deletes that total
        // on its own.
        SaveDataManager.getSystem().delete(PROGRESS_CLEARED + lvlId + "_" + objectiveId);
    }

    public bool isObjectiveCleared(int lvlId, string objectiveId) {
        return SaveDataManager.getSystem().getBoolean(PROGRESS_CLEARED + lvlId + "_" + objectiveId);
    }

    public int numOfClearedObjectives() {
        return SaveDataManager.getSystem().getInt(PROGRESS_NUM_OF_CLEARED);
    }

    public override void updateValues() {
		
	}

    public void clearLocks() {
        _locks.Clear();
    }

    public void storeLockId(LSLockItem lockItem) {
        _locks.Add(lockItem);
    }

    public void gateOpened(int id) {
        SaveDataManager.getSystem().setBoolean(LOCKGATE_OPENED + id, true);
    }

    public bool isGateOpened(int id) {
        return SaveDataManager.getSystem().getBoolean(LOCKGATE_OPENED + id);
    }

    public override void resetProgress() {
        reset();
    }

    public override void clearProgress() {
        clear();
    }

    private void reset() {
        // The cleared total is deleted, then every objective's flag, then the stored gates, and
        // one event follows. A level-name lookup turns each objective's scene name into the level
        // id used in its key.
        ObjectiveCollection objColl = PersistentData.getCollection("ObjectiveCollection") as ObjectiveCollection;
        SaveDataManager.getSystem().delete(PROGRESS_NUM_OF_CLEARED);
        int objNum = objColl.list.Count;
        for (int i = 0; i < objNum; i++) {
            ObjectiveDTO o = objColl.list[i];
            int lvlId = Levels.script.getIdForLevel(o.sceneName);
            lockObjective(lvlId, o.id);
        }

        clearOpenedLockGates();

        dispatchObjectivesUpdated();
    }

    private void clearOpenedLockGates() {
        // Only gates stored through storeLockId are reset. A fresh instance, as ProgressManager
        // makes outside play mode, has none.
        foreach (LSLockItem lockItem in _locks) {
            SaveDataManager.getSystem().delete(LOCKGATE_OPENED + lockItem.lockId);
            lockItem.Reset();
        }
    }

    private void clear() {
        ObjectiveCollection objColl = PersistentData.getCollection("ObjectiveCollection") as ObjectiveCollection;
        // The total is set to the collection size to match the flags written below.
        SaveDataManager.getSystem().setInt(PROGRESS_NUM_OF_CLEARED, objColl.list.Count);
        int objNum = objColl.list.Count;
        for (int i = 0; i < objNum; i++) {
            ObjectiveDTO o = objColl.list[i];
            int lvlId = Levels.script.getIdForLevel(o.sceneName);
            SaveDataManager.getSystem().setBoolean(PROGRESS_CLEARED + lvlId + "_" + o.id, true);
        }

        dispatchObjectivesUpdated();
    }

	private void incrementObjectivesCleared(int amount = 1) {
		SaveDataManager.getSystem ().setInt (PROGRESS_NUM_OF_CLEARED, numOfClearedObjectives () + amount);
        dispatchObjectivesUpdated();
    }

	public int GetNumberOfCompletedObjectives()
	{
		return SaveDataManager.getSystem().getInt(PROGRESS_NUM_OF_CLEARED);
	}

	private void dispatchObjectivesUpdated() {
        // Listeners get the same fixed payload every time: type OBJECTIVE, progress 1, id 1. It
        // does not say which objective changed.
        if (onObjectiveUpdated != null)
            onObjectiveUpdated(new ProgressDto(ProgressDto.Types.OBJECTIVE, 1f, 1));
    }
}
