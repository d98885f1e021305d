/*
 * Plays the completed-objective reveals one after another. Awake takes the completed list and
 * marks those objectives done in LevelObjectives. Each ShowNextObjective call then builds a large
 * visual for the head of the list, removes that item, and waits for the visual's onAnimationDone
 * to call back. When the list runs out, onObjectivesShown fires, after a 0.5 s delay if nothing
 * was shown, so it must be assigned by then.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ObjectivesScreen : MonoBehaviour {
    public delegate void ObjectivesShown();
    public ObjectivesShown onObjectivesShown;

    public ObjectiveVisualLarge objectiveContainerPrefab;
    public RectTransform objectivesContainer;

    [SerializeField]
    private ObjectiveCollection _collectionObjectives;

    private List<Objective> _completedObjectives;
    private ObjectiveVisualLarge _currentObjectiveVisual;
    private int _animationNumber;

    private bool _firstObjective = true;

    public void Awake()
    {
        _completedObjectives = LevelObjectives.script.GetAllCompletedObjectives();
        LevelObjectives.script.MarkCompletedObjectivesAsCompleted();
    }

    public int ObjectivesCleared()
    {
        // Counts what is left, so the result drops as reveals start: with 3 completed objectives
        // it returns 3 before the first reveal and 2 once the first is shown.
        return _completedObjectives.Count;
    }

    public void ShowCompletedObjectives()
    {
        ShowNextObjective();
    }

    private void ClearCurrentObjectiveVisual()
    {
        if (_currentObjectiveVisual != null)
        {
            // Unhooks the previous visual so that only the current one advances the sequence.
            _currentObjectiveVisual.onAnimationDone -= ShowNextObjective;
            _currentObjectiveVisual.indicator.Hide();
        }
    }

    public void SkipToNextObjective()
    {
        // Needs a current visual, so it only applies after ShowCompletedObjectives has shown one.
        _currentObjectiveVisual.Skip();
        ShowNextObjective();
    }

    private int GetAnimationNumber()
    {
        _animationNumber++;
        return _animationNumber;
    }

    private void ShowNextObjective()
    {
        ClearCurrentObjectiveVisual();
        if (_completedObjectives.Count > 0)
        {
            ObjectiveVisualLarge objectiveVisual = CreateObjective(_completedObjectives[0]);
            objectiveVisual.onAnimationDone += ShowNextObjective;
            objectiveVisual.startStateAnimation();
            _currentObjectiveVisual = objectiveVisual;
            _completedObjectives.RemoveAt(0);
        }
        else
        {
            if (_firstObjective)
            {
                // Invoke finds the method by its name string, so renaming
                // invokeCallObjectivesShown stops the callback.
                Invoke("invokeCallObjectivesShown",0.5f);
                
            }else
            {
                onObjectivesShown();
            }
            
        }
        _firstObjective = false;
    }

    void invokeCallObjectivesShown()
    {
        onObjectivesShown();
    }

    private ObjectiveVisualLarge CreateObjective(Objective objective)
    {
        ObjectiveVisualLarge visual = Instantiate(objectiveContainerPrefab);
        // Numbers start at 1 and rise by one for each created visual.
        visual.animationNumber = GetAnimationNumber();
        ObjectiveDTO objectiveDTO = _collectionObjectives.getItemById(Application.loadedLevelName, objective.getId());
        // Objectives with no entry for this scene get a placeholder that shows - as the title.
        if (objectiveDTO == null)
        {
            objectiveDTO = new ObjectiveDTO();
            objectiveDTO.objectiveName = "-";
            objectiveDTO.objectiveDescription = "-";
        }
        visual.objective = objective;
        visual.SetTitle(objectiveDTO.objectiveName);
        visual.SetReward(objectiveDTO.coinReward);
        visual.transform.SetParent(objectivesContainer, false);
        Vector3 pos = visual.transform.position;
        // After parenting, the visual is shifted 0.2 units along -Z in world space.
        pos.z -= 0.2f;
        visual.transform.position = pos;

        ObjectiveLargeIndicator indicatorPrefab = ObjectiveVisuals.script.getFromId(objective.getId()).largeIndicator;
        // These settings are written to the indicator prefab object itself, so the clone made next
        // inherits them, and they stay on the prefab for later calls.
        indicatorPrefab.GetComponent<Animation>().playAutomatically = false;
        indicatorPrefab.gameObject.SetActive(true);
        indicatorPrefab.transform.localRotation = Quaternion.identity;
        indicatorPrefab.transform.position = new Vector3(0, 0, 0);
        indicatorPrefab.transform.localScale = Vector3.one;
        ObjectiveLargeIndicator indicator = Instantiate<ObjectiveLargeIndicator>(indicatorPrefab);
        indicator.transform.SetParent(visual.transform, false);
        indicator.transform.localPosition = new Vector3(0f, 0f, -40f);
        indicator.transform.localScale = Vector3.one * 20f;
        visual.setIndicator(indicator);
        visual.incSortingOrder(OverlayManager.script.GetSortingOrderForTop());
        return visual;
    }
}
