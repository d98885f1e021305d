/*
 * Holds a start colour, a life value that Awake always sets to 200, and a text field asdasdsa that
 * SetText assigns.
 */
using UnityEngine;

public class Mon : MonoBehaviour {

    public Color startColor;

	public float life = 100f;

    public string asdasdsa = "placeholder";

    private void Awake()
    {
        life = 200;
    }

    public void SetText(string text)
    {
        asdasdsa = text;
    }

    void Update () {
	
	}

}
