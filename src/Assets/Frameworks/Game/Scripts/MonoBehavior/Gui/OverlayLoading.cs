/*
 * An Overlay subclass that adds no behavior of its own.
 */
using UnityEngine;

public class OverlayLoading : Overlay {

}
