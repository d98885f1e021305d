/*
 * Declares a UIResourceCounter subtype that adds no members of its own.
 */
using UnityEngine;

public class UICoinsDisplay : UIResourceCounter {

}
