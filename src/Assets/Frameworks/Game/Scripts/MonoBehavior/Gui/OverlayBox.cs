/*
 * An Overlay that adds no behavior of its own.
 */
using UnityEngine;

public class OverlayBox : Overlay {

}
