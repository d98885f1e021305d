/*
 * Builds the in-game objective list. Start binds the canvas to the camera named camera-ui, then
 * creates one entry under ObjectivesPanel for each objective not already completed beforehand,
 * each showing the objective's small image. CreateObjectives clears earlier entries first, so
 * calling it again rebuilds the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;

public class ObjectivesHUD : MonoBehaviour
{
    private RectTransform _objectivesPanel;
    private List<InGameObjective> _currentObjectiveVisuals;

    public Text title;
    public InGameObjective objectivePrefab;

	public void Awake()
	{
		_objectivesPanel = GetComponent<RectTransform>().Find("ObjectivesPanel").GetComponent<RectTransform>();
		_currentObjectiveVisuals = new List<InGameObjective>();

		// Deactivating the object here also keeps Start from running, so no entries are built in
		// this mode.
		if (ScreenRecordMode.IsOne()) {
			gameObject.SetActive(false);
		}
	}

    public void Start()
    {
        Camera cam = CameraUtils.findCameraByName("camera-ui");
        GetComponent<Canvas>().worldCamera = cam;
        CreateObjectives();
    }

    public void DestroyCurrentObjectives()
    {
        // The list stays null until Awake runs.
        if (_currentObjectiveVisuals == null)
        {
            return;
        }
        foreach (InGameObjective objective in _currentObjectiveVisuals)
        {
            Destroy(objective.gameObject);
        }
        _currentObjectiveVisuals.Clear();
    }

    public void CreateObjectives()
    {
        DestroyCurrentObjectives();
        List<Objective> objectives = LevelObjectives.script.getAllObjectives();
        bool noObjecitves = true;
        foreach (Objective objective in objectives)
        {
            if (LevelObjectives.script.wasObjectiveCompletedOnForehand(objective))
            {
                continue;
            }
            InGameObjective obj = Instantiate(objectivePrefab);
            Sprite objectiveVisual = ObjectiveVisuals.script.getFromId(objective.getId()).smallImage;
            obj.image.sprite = objectiveVisual;
            obj.SetObjective(objective);
            // Passing false keeps the prefab's local layout rather than its world position.
            obj.GetComponent<RectTransform>().SetParent(_objectivesPanel, false);
            if (_currentObjectiveVisuals != null)
            {
                _currentObjectiveVisuals.Add(obj);
            }
            noObjecitves = false;
        }
        // The title changes only when no entry was created; it is then moved to anchored position
        // (0, 5).
        if (noObjecitves)
        {
            title.text = "ALL QUESTS CLEARED";
			title.rectTransform.anchoredPosition = new Vector2(0, 5);
        }
    }
}
