/*
 * Builds the level with GameScene.Load, subscribes to the character's and the quests' events, then
 * runs 840 engine steps. It sets space down or up just before the step of each frame listed in
 * taps. After each step it prints only what changed: the character's state, the level's progress
 * status, overlays not seen before, and, once, the level-complete screen when its title first
 * shows. The last two lines sum up the run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The engine's part for one level: builds its scene, runs the loop, taps space as a player would, prints what the game does.
public static class Program {
	static void Say(string line) { System.Console.WriteLine($"{Time.time,5:0.00}s  {line}"); }

	static void Press(bool down) {
		Say(down ? "space pressed" : "space released");
		EngineLoop.SetKey(KeyCode.Space, down);
	}

	public static void Main() {
		GameScene s = GameScene.Load();
		CharacterBunny bunny = s.bunny;
		LevelProgress levels = ProgressManager.script.levelProgress;
		bunny.onDeath += (type, hit) => Say("died: " + type);
		bunny.onExit += () => Say("exited the level");
		bunny.onGroundLeave += () => Say("left the ground");
		bunny.onGroundEnter += (ground, speed) => Say("landed");
		LevelObjectives.script.onObjectiveCompleted += o => Say("quest completed in play: " + o.getId());
		LevelCompleteScreen complete = null;
		string[] states = { "ENTRANCE", "AWAITING_START_TAP", "PLAYING", "DYING", "EXITING" };
		string state = null, status = null;
		HashSet<Overlay> open = new HashSet<Overlay>();
		var taps = new Dictionary<int, bool> { [70] = true, [72] = false, [150] = true, [153] = false, [240] = true, [270] = false, [330] = true, [332] = false };
		for (int frame = 0; frame < 60 * 14; frame++) {
			if (taps.TryGetValue(frame, out bool down)) Press(down);
			EngineLoop.Step();
			// This picks the first of these names that the state machine reports; any other state
			// gives null, which prints as an empty name.
			string now = states.FirstOrDefault(bunny.states.isState);
			if (now != state) Say("character: " + (state = now) + $" at x = {Mathf.RoundToInt(bunny.transform.position.x)}");
			string current = levels.getStatusForLevel(GameScene.Level).ToString();
			if (current != status) Say(GameScene.Level + " status: " + (status = current));
			// Add returns true only for an overlay not yet in the set, so each instance is printed
			// once.
			foreach (Overlay o in Object.FindObjectsOfType<Overlay>().Where(open.Add)) Say("overlay opened: " + o.GetType().Name);
			OverlayScore score = Object.FindObjectOfType<OverlayScore>();
			// complete stays null until then, so this prints once, on the first step where the
			// fading title has any alpha.
			if (complete == null && score != null && score.levelCompleteScreen.levelComplete.color.a > 0f) {
				complete = score.levelCompleteScreen;
				Say($"level-complete screen: {complete.levelComplete.text}, {complete.levelNumber.text} {complete.levelName.text}, {complete.objectivesText.text}");
			}
		}
		Say($"{GameScene.Level}: {status}, {bunny.jumps} jumps, {bunny.getTimePlayed():0.0}s played");
		Say($"progress: {levels.numOfUnlockedLevels()} of {Levels.script.getNumOfLevels()} levels unlocked, "
			+ $"{ProgressManager.script.objectiveProgress.numOfClearedObjectives()} quests cleared");
	}
}
