/*
 * Fills the level-complete panel with the current scene's name and number, and on show() checks
 * the remaining objective count. At zero it writes the all-completed text and recolours the panel
 * gold, then every IShowHidable child found in Awake is shown. Start reads _collection and the
 * Levels and LevelObjectives singletons without checks, so they must be ready by then.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteScreen : MonoBehaviour {
    public Text levelName;
    public Text levelComplete;
    public Text levelNumber;
    public Text objectivesText;
    public Transform staminaTarget;
    public ParticleSystem objectivesTextParticles;

    [SerializeField]
    private Material _goldenMaterial;
    [SerializeField]
    private LevelInfoCollection _collection;

    private IShowHidable[] _showHidable;

    public void Awake()
    {
        // Only children active at this point are collected, since no includeInactive flag is
        // passed, and the array is not refreshed later.
        _showHidable = GetComponentsInChildren<IShowHidable>();
    }

    public void Start()
    {
        LevelInfoDTO levelInfo = _collection.getItemById(Application.loadedLevelName, "LevelInfo");
        levelName.text = levelInfo.levelName;
        // The displayed number is the id plus one, so id 0 shows as 1.
        int levelId = Levels.script.getIdForLevel(Application.loadedLevelName) + 1;
        levelNumber.text = levelId.ToString();
        if (levelInfo.isFree)
        {
            staminaTarget.gameObject.SetActive(false);
        }
    }

    public void show()
    {
        float remainingObjectives = GetRemainingObjectives();
        SetObjectivesText(remainingObjectives);
        if (remainingObjectives == 0)
        {
            // This runs before the Show loop, so the gold colours are already set on the fade
            // animations when they are shown.
            SetCleared();
        }
        foreach (IShowHidable showable in _showHidable)
        {
            showable.Show();
        }
    }

    private void SetObjectivesText(float remainingObjectives)
    {
        // Only the zero case writes text; otherwise objectivesText keeps whatever it already
        // shows.
        if (remainingObjectives == 0)
        {
            objectivesText.text = "ALL QUESTS COMPLETED";
        }
    }

    private void SetCleared()
    {
        DrawLineAnimated[] drawLines = GetComponentsInChildren<DrawLineAnimated>();
        foreach (DrawLineAnimated drawLine in drawLines)
        {
            // Material slot 0 of each DrawLineAnimated child is swapped for the golden one;
            // materials hands back an array, so it is edited and then assigned back for the
            // renderer to use it.
            Material[] mats = drawLine.GetComponent<MeshRenderer>().materials;
            mats[0] = _goldenMaterial;
            drawLine.GetComponent<MeshRenderer>().materials = mats;
        }

        objectivesText.GetComponent<FadeToggleAnimation>().SetShownColor(Colors.goldColor,true);
		objectivesTextParticles.gameObject.SetActive(true);
		levelName.GetComponent<FadeToggleAnimation>().SetShownColor(Colors.goldColor,false);
		levelName.GetComponent<FadeToggleAnimation>().SetHiddenColor(Colors.goldColor,true);
		levelNumber.GetComponent<FadeToggleAnimation>().SetShownColor(Colors.goldColor,false);
		levelNumber.GetComponent<FadeToggleAnimation>().SetHiddenColor(Colors.goldColor,true);
		levelComplete.GetComponent<FadeToggleAnimation>().SetShownColor(Colors.goldColor,true);
		levelComplete.GetComponent<FadeToggleAnimation>().SetHiddenColor(Colors.goldColor,false);
    }

    private float GetRemainingObjectives()
    {
        return LevelObjectives.script.getRemainingObjectivesCount();
    }

    private void Update()
    {

    }
}
