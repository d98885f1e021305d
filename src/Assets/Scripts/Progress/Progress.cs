/*
 * Base for the per-area progress stores: each one holds its manager and provides reset, clear and
 * refresh operations, which ProgressManager calls on all stores together.
 */
using UnityEngine;

public abstract class Progress {
    protected ProgressManager manager;

    public Progress(ProgressManager manager) {
        // Falls back to the static instance when null is passed; ProgressManager passes itself
        // because it sets that static only at the end of its Awake.
        this.manager = manager != null ? manager : ProgressManager.script;
    }

    public abstract void resetProgress();
    public abstract void clearProgress();
    public abstract void updateValues();
}
