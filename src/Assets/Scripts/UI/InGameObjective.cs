/*
 * Holds an image and the objective it was given; storing the objective changes nothing else.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameObjective : MonoBehaviour {
    public Image image;

    private Objective _objective;

    public void SetObjective(Objective objective)
    {
        _objective = objective;
    }
}
