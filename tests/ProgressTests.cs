/*
 * Checks save-backed progress: level statuses, objective clears and gates, resetting and clearing
 * all progress, scene changes through ScreenManager, and the PlayerPrefs keys behind them.
 * Managers creates the managers object; a second call after destroying the first has to read the
 * same PlayerPrefs back. Objectives registers one quest in level1 and one in level2 for the tests
 * that need known quests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Status = LevelProgress.LevelStatus;

public class ProgressTests {
	public ProgressTests() { EngineLoop.Reset(); }

	static ProgressManager Managers() {
		GameObject go = new GameObject("managers");
		// The object stays inactive until the level list is set, so ProgressManager starts with
		// the levels in place.
		go.SetActive(false);
		go.AddComponent<Levels>().levels = new[] { "level1", "level2", "level3" };
		go.AddComponent<ScreenManager>();
		ProgressManager pm = go.AddComponent<ProgressManager>();
		go.SetActive(true);
		return pm;
	}

	static void Objectives() {
		var c = ScriptableObject.CreateInstance<ObjectiveCollection>();
		c.list.Add(new ObjectiveDTO { sceneName = "level1", id = "coins" });
		c.list.Add(new ObjectiveDTO { sceneName = "level2", id = "secret" });
		Resources.Register("ObjectiveCollection", c);
	}

	static Status[] Statuses(LevelProgress lp) {
		// Statuses of levels 0 to 2, in order.
		return new[] { lp.getStatusForLevel(0), lp.getStatusForLevel(1), lp.getStatusForLevel(2) };
	}

	[Fact]
	public void FirstStartUnlocksOnlyLevelZeroAndASecondStartKeepsStatuses() {
		ProgressManager pm = Managers();
		Assert.True(pm.isFirstTime());
		Assert.Equal(new[] { Status.UNLOCKED, Status.LOCKED, Status.LOCKED }, Statuses(pm.levelProgress));
		Assert.Equal(1, pm.levelProgress.numOfUnlockedLevels());
		pm.levelProgress.levelCleared(0);
		pm.levelProgress.unlockLevel(1);
		// Once the managers are destroyed and a step has run, only PlayerPrefs remain. The new
		// managers must read these statuses back and no longer report a first start.
		Object.Destroy(pm.gameObject);
		EngineLoop.Step();

		ProgressManager again = Managers();
		Assert.False(again.isFirstTime());
		Assert.Equal(new[] { Status.CLEARED, Status.UNLOCKED, Status.LOCKED }, Statuses(again.levelProgress));
		Assert.Equal(2, again.levelProgress.numOfUnlockedLevels());
	}

	[Fact]
	public void LevelStatusFollowsClearsUnlocksAndLocks() {
		LevelProgress lp = Managers().levelProgress;
		var unlocked = new List<int>();
		var locked = new List<int>();
		lp.onUnlock += dto => unlocked.Add(dto.id);
		lp.onLocked += dto => locked.Add(dto.id);

		lp.levelCleared("level1");
		lp.unlockLevel(1);
		// Levels are given by name or by index. An unknown name changes nothing and writes no key
		// for id -1.
		lp.levelCleared("nowhere");
		Assert.False(PlayerPrefs.HasKey("pm_lvl_-1_status"));
		Assert.Equal(Status.CLEARED, lp.getStatusForLevel("level1"));
		Assert.Equal(Status.UNLOCKED, lp.getStatusForLevel("level2"));
		Assert.Equal(Status.LOCKED, lp.getStatusForLevel("level3"));
		lp.unlockLevel("level3");
		Assert.Equal(3, lp.numOfUnlockedLevels());
		// True once every level is at least unlocked, even with level3 not cleared; false again
		// after level3 is locked.
		Assert.True(lp.AllLevelsCompleted());
		lp.lockLevel(2);
		Assert.False(lp.AllLevelsCompleted());
		// onUnlock fires for each unlock, whether by index or name, but not for a clear; onLocked
		// fires for the lock.
		Assert.Equal(new[] { 1, 2 }, unlocked);
		Assert.Equal(new[] { 2 }, locked);

		lp.levelCleared(1);
		// Keys "0" and "1" follow the two cleared levels.
		Assert.Equal(new[] { "0", "1" }, lp.getLevelSelectorProgress().Keys);
		lp.clearLevelSelectorProgress();
		Assert.Empty(lp.getLevelSelectorProgress());
	}

	[Fact]
	public void ObjectiveIsCountedOnceAndGatesAreRemembered() {
		ObjectiveProgress op = Managers().objectiveProgress;
		int updates = 0;
		op.onObjectiveUpdated += dto => updates++;
		op.clearObjective("level2", "secret");
		// The same objective given by scene name and by index counts once and raises one update.
		op.clearObjective(1, "secret");
		Assert.True(op.isObjectiveCleared(1, "secret"));
		Assert.Equal(1, op.numOfClearedObjectives());
		Assert.Equal(1, updates);
		// Gates are stored by number; a gate never opened reads false.
		op.gateOpened(7);
		Assert.True(op.isGateOpened(7));
		Assert.False(op.isGateOpened(8));
	}

	[Fact]
	public void ResetProgressRelocksEverythingGoesToTheSelectorAndNextStartIsFirst() {
		Objectives();
		ProgressManager pm = Managers();
		pm.levelProgress.levelCleared(0);
		pm.levelProgress.unlockLevel(1);
		pm.objectiveProgress.clearObjective(0, "coins");
		var loads = new List<string>();
		EngineLoop.onSceneLoad += loads.Add;
		// Resetting restores the first-start statuses, clears objectives and loads the level
		// selector; the next managers report a first start.
		pm.resetProgress();

		Assert.Equal(new[] { Status.UNLOCKED, Status.LOCKED, Status.LOCKED }, Statuses(pm.levelProgress));
		Assert.Equal(1, pm.levelProgress.numOfUnlockedLevels());
		Assert.False(pm.objectiveProgress.isObjectiveCleared(0, "coins"));
		Assert.Equal(0, pm.objectiveProgress.numOfClearedObjectives());
		Assert.Equal(new[] { "levelselector" }, loads);
		Assert.True(Managers().isFirstTime());
	}

	[Fact]
	public void ClearProgressUnlocksEveryLevelAndClearsEveryObjective() {
		Objectives();
		ProgressManager pm = Managers();
		// All three levels become unlocked, which AllLevelsCompleted accepts, and both registered
		// objectives are cleared.
		pm.clearProgress();
		Assert.Equal(new[] { Status.UNLOCKED, Status.UNLOCKED, Status.UNLOCKED }, Statuses(pm.levelProgress));
		Assert.True(pm.levelProgress.AllLevelsCompleted());
		Assert.True(pm.objectiveProgress.isObjectiveCleared(0, "coins"));
		Assert.True(pm.objectiveProgress.isObjectiveCleared(1, "secret"));
		Assert.Equal(2, pm.objectiveProgress.numOfClearedObjectives());
	}

	[Fact]
	public void ScreenManagerChangesScenesAndTellsTheStateAndLevelPlayed() {
		ProgressManager pm = Managers();
		var states = new List<string>();
		ScreenManager.script.onScreenChange += states.Add;
		GameObject first = null;
		// Keeps only the object made on the first scene load, so its destruction on reload shows
		// the scene was replaced.
		EngineLoop.onSceneLoad += name => first = first ?? new GameObject(name);
		Assert.Equal(-1, ScreenManager.script.lastPlayedLevelId());
		ScreenManager.script.gotoScene("level2", true);
		Assert.True(ScreenManager.script.isLoadedSceneLevel());
		Assert.Equal(1, ScreenManager.script.lastPlayedLevelId());
		EngineLoop.Step();
		// Reloading destroys the object made for level2, while the managers object survives.
		ScreenManager.script.reloadScene(true);
		Assert.True(first == null);
		Assert.True(pm != null);
		ScreenManager.script.gotoSelector(true);
		EngineLoop.Step();

		Assert.Equal("levelselector", Application.loadedLevelName);
		Assert.False(ScreenManager.script.isLoadedSceneLevel());
		// The selector is not a level, so the last played id stays at 1, which is level2.
		Assert.Equal(1, ScreenManager.script.lastPlayedLevelId());
		// onScreenChange gives "level" for each level load and "levelselector" for the selector.
		Assert.Equal(new[] { "level", "level", "levelselector" }, states);
	}

	[Fact]
	public void SaveKeysLiveInPlayerPrefs() {
		ProgressManager pm = Managers();
		pm.levelProgress.levelCleared(1);
		pm.objectiveProgress.clearObjective(0, "coins");
		// pm_ft_ holds 1 once the managers have started, pm_lvl_1_status holds 4 after level 1 is
		// cleared, and the objective key joins level index and id.
		Assert.Equal(1, PlayerPrefs.GetInt("pm_ft_"));
		Assert.Equal(4, PlayerPrefs.GetInt("pm_lvl_1_status"));
		Assert.Equal(1, PlayerPrefs.GetInt("pm_progress_cleared_0_coins"));
	}

	[Fact]
	public void DictionaryValueIsStoredAsTextAndParsedBack() {
		var save = SaveDataManager.getSystem();
		Assert.Empty(save.getDictionary("d"));
		save.setDictionaryValue("d", "a", "1", false);
		save.setDictionaryValue("d", "b", "1", true);
		save.setDictionaryValue("d", "a", "2", true);
		// Entries are kept in one string as key=value pairs joined by ';'. Setting a twice keeps a
		// single entry with the newer value.
		Assert.Equal("a=2;b=1", PlayerPrefs.GetString("d"));
		Assert.Equal("2", save.getDictionary("d")["a"]);
		// delete removes the whole stored dictionary, so reading it again gives an empty one.
		save.delete("d");
		Assert.Empty(save.getDictionary("d"));
	}
}
