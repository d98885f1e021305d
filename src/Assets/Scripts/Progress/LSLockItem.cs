using UnityEngine;

public class LSLockItem : MonoBehaviour {
    public int lockId;
    public LockGateVisual visual;

    public void Start() {
        ProgressManager.script.objectiveProgress.storeLockId(this);
    }

    public void Reset() {
        visual.unlockContainer.SetActive(false);
        visual.lockContainer.SetActive(true);
        visual.SetLocked();
    }
}
