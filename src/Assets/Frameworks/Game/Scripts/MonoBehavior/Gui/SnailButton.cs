/*
 * Declares a Button subtype with no members of its own, so it behaves as Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnailButton : Button {

}
