using UnityEngine;

public class OverlayScore : Overlay
{
	public ObjectivesScreen objectivesScreen;
	public LevelCompleteScreen levelCompleteScreen;

	// the quests of this play are shown one by one, then the level-complete screen
	public override void open()
	{
		base.open();
		objectivesScreen.onObjectivesShown = levelCompleteScreen.show;
		objectivesScreen.ShowCompletedObjectives();
	}
}
