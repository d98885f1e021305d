/*
 * Creates and owns the level and objective progress stores and survives scene loads. Awake must
 * work out first-run status before the stores are built, because LevelProgress.updateValues reads
 * isFirstTime to set up the starting levels. Reset deletes the first-run flag and resets each
 * store. Clear sets the flag and fills every store as complete. Both use the stores built in Awake
 * when playing, or freshly built ones otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgressManager : MonoBehaviour {
	public const string PROGRESS_PREFIX = "pm_";
    private const string HAS_RUN_BEFORE_LOCATION = "pm_ft_";
    public static ProgressManager script = null;

    public delegate void ProgressEvent(ProgressDto info);

    [HideInInspector]
    public LevelProgress levelProgress;

    [HideInInspector]
    public ObjectiveProgress objectiveProgress;
    List<Progress> allProgress = new List<Progress>();

    private bool _isFirstTime = true;

	// Use this for initialization
	public void Awake () {
        SaveDataManager.getSystem().rules.addRule(new RuleTrueOverFalse(HAS_RUN_BEFORE_LOCATION));

        // The first-run flag is written at once, so only this launch reports true until
        // resetProgress deletes it.
        if (!SaveDataManager.getSystem().getBoolean(HAS_RUN_BEFORE_LOCATION)) {
            SaveDataManager.getSystem().setBoolean(HAS_RUN_BEFORE_LOCATION, true);
            _isFirstTime = true;
        } else {
            _isFirstTime = false;
        }
        

        levelProgress = new LevelProgress(this);
        objectiveProgress = new ObjectiveProgress(this);

        allProgress.Add(levelProgress);
        allProgress.Add(objectiveProgress);

        // Runs LevelProgress.updateValues, which counts unlocked levels and, on a first run, locks
        // all but level 0.
        updateValues();
        DontDestroyOnLoad(this.gameObject);
        // The static reference is set last; the stores get their manager through the constructor
        // instead.
        script = this;
	}

    private void updateValues() {
        allProgress.ForEach((Progress item) => {
            item.updateValues();
        });
	}

    public bool isFirstTime() {
        return _isFirstTime;
    }

    public void resetProgress() {
        Debug.Log("ProgressManager::resetProgress()");

        // With the flag gone, the next Awake treats the game as a first run again.
        SaveDataManager.getSystem().delete(HAS_RUN_BEFORE_LOCATION);
        if (Application.isPlaying) {
            allProgress.ForEach((Progress item) => {
                item.resetProgress();
            });
        } else {
            // Outside play mode fresh stores are built to do the reset; they have no lock gates
            // registered at runtime.
            levelProgress = new LevelProgress(this);
            levelProgress.resetProgress();

            objectiveProgress = new ObjectiveProgress(this);
            objectiveProgress.resetProgress();
        }

        // After a reset the level selector is shown again.
        ScreenManager.script.gotoSelector(true);
    }

    public void clearProgress() {
        // Setting the flag keeps the next launch from running first-time setup, which would relock
        // the levels this call unlocks.
        SaveDataManager.getSystem().setBoolean(HAS_RUN_BEFORE_LOCATION, true);
        if (Application.isPlaying) {
            allProgress.ForEach((Progress item) => {
                item.clearProgress();
            });
        } else {
            levelProgress = new LevelProgress(this);
            levelProgress.clearProgress();

            objectiveProgress = new ObjectiveProgress(this);
            objectiveProgress.clearProgress();
        }
		
	}
}
