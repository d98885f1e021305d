/*
 * Event payload that progress stores send to ProgressEvent listeners. It carries the kind of
 * progress, an id and a progress value.
 */
using UnityEngine;

public class ProgressDto {

    public enum Types {
        UNKNOWN = 0,
        LEVEL = 1,
        OBJECTIVE = 2
    }

    public Types type;
    public int id;
    public float progress;

    public ProgressDto(Types type, float progress = 0, int id = 1) {
        this.type = type;
        this.progress = progress;
        this.id = id;
    }
    /// <summary>
    /// Stores the same three fields as the other constructor; the phase argument is not kept.
    /// </summary>
    public ProgressDto(Types type, string phase = "", float progress = 0, int id = 1) {
        this.type = type;
        this.progress = progress;
        this.id = id;
    }
}
