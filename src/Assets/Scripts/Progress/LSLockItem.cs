/*
 * Level-selector gate that registers with the objective progress on Start and takes one of three
 * states. It may already be open. It may have enough cleared objectives, in which case it plays
 * the unlock animation and records the gate as opened when that animation ends. Otherwise it stays
 * locked and shows how many objectives remain.
 */
using UnityEngine;

public class LSLockItem : MonoBehaviour {
    public int lockId;
    public int objectivesToOpen;
    public LockGateVisual visual;

    public void Start() {
        ObjectiveProgress progress = ProgressManager.script.objectiveProgress;
        progress.storeLockId(this);
        if (progress.isGateOpened(lockId)) {
            visual.SetCleared();
        } else if (progress.numOfClearedObjectives() >= objectivesToOpen) {
            visual.SetUnlocked();
            // Opened is subscribed before Unlock so that the completion event cannot be missed.
            visual.onUnlockAnimationComplete += Opened;
            visual.Unlock();
        } else {
            // Example: objectivesToOpen 5 with 3 cleared shows 2.
            visual.SetAmount(objectivesToOpen - progress.numOfClearedObjectives());
        }
    }

    private void Opened() {
        ProgressManager.script.objectiveProgress.gateOpened(lockId);
        visual.SetCleared();
    }

    // the selector's items go together on a scene change
    public void OnDestroy() {
        ProgressManager.script.objectiveProgress.clearLocks();
    }

    /// <summary>
    /// Reset is also a Unity editor message, so this runs as well when the component is reset in
    /// the Inspector.
    /// </summary>
    public void Reset() {
        visual.unlockContainer.SetActive(false);
        visual.lockContainer.SetActive(true);
        visual.SetLocked();
    }
}
