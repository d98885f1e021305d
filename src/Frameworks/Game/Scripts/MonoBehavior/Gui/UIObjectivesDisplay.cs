/*
 * Shows the number of cleared objectives in the attached Text, set in Awake and re-read on every
 * objective update.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIObjectivesDisplay : MonoBehaviour {

	private Text _txtRef;

	public void Awake() {
		_txtRef = GetComponent<Text>();
		ProgressManager.script.objectiveProgress.onObjectiveUpdated += updateObjectivesCleared;
		refreshText();
	}

	/// <summary>
	/// The dto is ignored; the count is read again from the progress manager.
	/// </summary>
	private void updateObjectivesCleared(ProgressDto dto) {
		refreshText();
	}

	private void refreshText() {
		_txtRef.text = ProgressManager.script.objectiveProgress.numOfClearedObjectives().ToString();
	}

}
