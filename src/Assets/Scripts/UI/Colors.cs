/*
 * Shared color constant; goldColor is opaque with RGB (1, 0.78, 0.2).
 */
using UnityEngine;

public static class Colors {
    public static readonly Color goldColor = new Color(1f, 0.78f, 0.2f, 1f);
}
