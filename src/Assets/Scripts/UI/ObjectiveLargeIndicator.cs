/*
 * Indicator whose Hide deactivates its GameObject.
 */
using UnityEngine;

public class ObjectiveLargeIndicator : MonoBehaviour {
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
