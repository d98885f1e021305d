/*
 * Stores each level's state in the save system as an int under "pm_lvl_<id>_status", using the
 * flag values of LevelStatus. The checks compare those ints by order: locked is 1 or less,
 * unlocked is 2 or more, and cleared is 4 or more. A cached count of unlocked levels is kept in
 * step by lock and unlock calls. Clearing a level also records its id in a dictionary that the
 * level selector reads and deletes.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelProgress : Progress {
    /* LOCATIONS */
    private const string LEVEL_LOCATION = "pm_lvl_";
    private const string FIRST_TIMER_LOCATION = "pm_ft_";
    private const string LEVEL_SELECTOR_NEW_PROGRESS = "pm_ls";

    private const string LEVEL_STATUS = "_status";

    public event ProgressManager.ProgressEvent onUnlock;
    public event ProgressManager.ProgressEvent onLocked;

    /// <summary>
    /// -1 means the count has not been worked out yet; updateValues fills it on first use.
    /// </summary>
    private int _numOfUnlockedLevels = -1;

    public LevelProgress(ProgressManager managerRef) : base(managerRef) {
        SaveDataManager.getSystem().rules.addRule(new RuleCount(LEVEL_LOCATION));
        SaveDataManager.getSystem().rules.addRule(new RuleIgnore(LEVEL_SELECTOR_NEW_PROGRESS));
    }

    public override void updateValues() {
        if (_numOfUnlockedLevels == -1) {
            _numOfUnlockedLevels = 0;
            int n = Levels.script.getNumOfLevels();
            for (int i = 0; i < n; i++) {
                if (isLevelUnlocked(i))
                    _numOfUnlockedLevels++;
            }
        }

        // On the first run everything is locked except level 0. The count is then set to 1
        // outright, whatever the lock and unlock calls added or took away along the way.
        if (manager.isFirstTime()) {
            lockAllLevels();
            unlockLevel(0);
            _numOfUnlockedLevels = 1;
        }
	}

    private void dispatchOnUnlock(ProgressDto dto) {
        if (onUnlock != null)
            onUnlock(dto);
    }

    private void dispatchOnLocked(ProgressDto dto) {
        if (onLocked != null)
            onLocked(dto);
    }

    public int numOfUnlockedLevels() {
        return _numOfUnlockedLevels;
    }

    public bool AllLevelsCompleted() {
        // True when the cached unlocked count equals the level total; cleared levels count as
        // unlocked because 4 >= 2.
        return numOfUnlockedLevels() == Levels.script.getNumOfLevels();
    }

    public LevelStatus getStatusForLevel(string lvlName) {
        return getStatusForLevel(Levels.script.getIdForLevel(lvlName));
    }

    public LevelStatus getStatusForLevel(int lvlNum) {
        // Order matters here: a cleared value of 4 also passes the unlocked test, so cleared is
        // checked first.
        if (isLevelCompleted(lvlNum))
            return LevelStatus.CLEARED;
        if (isLevelUnlocked(lvlNum))
            return LevelStatus.UNLOCKED;
        if (isLevelLocked(lvlNum))
            return LevelStatus.LOCKED;
        return LevelStatus.UNKNOWN;
    }

    public void levelCleared(string lvlName) {
        levelCleared(Levels.script.getIdForLevel(lvlName));
    }
    public void levelCleared(int lvlNum) {
        // An id of -1 is ignored so nothing is written under "pm_lvl_-1_status".
        if (lvlNum == -1) {
            return;
        }
        if (isLevelCompleted(lvlNum))
            return;

        // The enum's hash code is its underlying value, so this stores 4. Clearing leaves the
        // unlocked count alone.
        SaveDataManager.getSystem().setInt(LEVEL_LOCATION + lvlNum + LEVEL_STATUS, LevelStatus.CLEARED.GetHashCode());
        // Marks the level as new progress for the selector; it stays until
        // clearLevelSelectorProgress or resetProgress deletes it.
        SaveDataManager.getSystem().setDictionaryValue(LEVEL_SELECTOR_NEW_PROGRESS, lvlNum.ToString(), 1.ToString(), true);
    }

    public Dictionary<string, string> getLevelSelectorProgress() {
        return SaveDataManager.getSystem().getDictionary(LEVEL_SELECTOR_NEW_PROGRESS);
    }

    public void clearLevelSelectorProgress() {
        SaveDataManager.getSystem().delete(LEVEL_SELECTOR_NEW_PROGRESS);
    }

    /// <summary>
    /// The values are 1, 2, 4 and 8, and the checks use them as an ordered scale rather than
    /// combining them as flags.
    /// </summary>
    public enum LevelStatus {
        LOCKED = 1 << 0,
        UNLOCKED = 1 << 1,
        CLEARED = 1 << 2,
        UNKNOWN = 1 << 3
    }

    public void unlockLevel(string lvlName) {
        unlockLevel(Levels.script.getIdForLevel(lvlName));
    }
    public void unlockLevel(int lvlNum) {
        if (isLevelUnlocked(lvlNum))
            return;
        SaveDataManager.getSystem().setInt(LEVEL_LOCATION + lvlNum + LEVEL_STATUS, LevelStatus.UNLOCKED.GetHashCode());
        // The guard above ensures the count only goes up when the level was not already unlocked
        // or cleared.
        _numOfUnlockedLevels++;
        dispatchOnUnlock(new ProgressDto(ProgressDto.Types.LEVEL, 1, lvlNum));
    }

    public void lockLevel(string lvlName) {
        lockLevel(Levels.script.getIdForLevel(lvlName));
    }
    public void lockLevel(int lvlNum) {
        if (isLevelLocked(lvlNum))
            return;
        SaveDataManager.getSystem().setInt(LEVEL_LOCATION + lvlNum + LEVEL_STATUS, LevelStatus.LOCKED.GetHashCode());
        // This is reached only when the stored value is above 1, which includes cleared levels.
        // Locking one of those turns it back to locked.
        _numOfUnlockedLevels--;
        dispatchOnLocked(new ProgressDto(ProgressDto.Types.LEVEL, 0, lvlNum));
    }

    public bool isLevelCompleted(string lvlName) {
        return isLevelCompleted(Levels.script.getIdForLevel(lvlName));
    }
    public bool isLevelCompleted(int lvlNum) {
        return SaveDataManager.getSystem().getInt(LEVEL_LOCATION + lvlNum + LEVEL_STATUS) >= LevelStatus.CLEARED.GetHashCode();
    }

    public bool isLevelUnlocked(string lvlName) {
        return isLevelUnlocked(Levels.script.getIdForLevel(lvlName));
    }
    public bool isLevelUnlocked(int lvlNum) {
        return SaveDataManager.getSystem().getInt(LEVEL_LOCATION + lvlNum + LEVEL_STATUS) >= LevelStatus.UNLOCKED.GetHashCode();
    }

    public bool isLevelLocked(string lvlName) {
        return isLevelLocked(Levels.script.getIdForLevel(lvlName));
    }
    public bool isLevelLocked(int lvlNum) {
        return SaveDataManager.getSystem().getInt(LEVEL_LOCATION + lvlNum + LEVEL_STATUS) <= LevelStatus.LOCKED.GetHashCode();
    }

    public void lockAllLevels() {
        int n = Levels.script.getNumOfLevels();
        for (int i = 0; i < n; i++) {
            lockLevel(i);
        }
    }

    private void unlockAllLevels() {
        int n = Levels.script.getNumOfLevels();
        for (int i = 0; i < n; i++) {
            unlockLevel(i);
        }
    }

    public override void resetProgress() {
        // Locking every level first lets unlockLevel(0) then raise exactly one unlock event.
        lockAllLevels();
        SaveDataManager.getSystem().delete(LEVEL_SELECTOR_NEW_PROGRESS);
        unlockLevel(0);
    }

    public override void clearProgress() {
		unlockAllLevels();
    }
}
