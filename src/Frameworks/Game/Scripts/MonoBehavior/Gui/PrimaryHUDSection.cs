/*
 * An empty component that marks a HUD section.
 */
using UnityEngine;

public class PrimaryHUDSection : MonoBehaviour {

}
