/*
 * Covers the quest flow: the in-level quest HUD, quests completed during play, the objectives
 * screen after a level and the level-complete screen. LoadLevel registers an ObjectiveCollection,
 * loads "lvl-a", starts the managers, saves the earlier clears and builds the level object with
 * the tracker, the overlay manager and one visual per quest. Hud, Screen and Complete build their
 * UI on top of that, so tests call LoadLevel, or GameScene.Load, first. The sprites in pics let
 * assertions tell quests apart by their icon.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class ObjectivesTests {
	/// <summary>
	/// rows[0] belongs to lvl-b, and rows[1] to rows[3] are q1 to q3 of lvl-a with rewards 10, 20
	/// and 30.
	/// </summary>
	ObjectiveCollection rows;
	Sprite[] pics = new Sprite[3];
	static LevelObjectives Tracker => LevelObjectives.script;

	public ObjectivesTests() { EngineLoop.Reset(); }

	// Level "lvl-a" (id 1) with quests q1..q3; clearedBefore were cleared in an earlier play.
	void LoadLevel(params string[] clearedBefore) {
		rows = ScriptableObject.CreateInstance<ObjectiveCollection>();
		// This row shares id q1 with a lvl-a quest, so titles come out as "Q1" only if rows are
		// matched by scene as well as by id.
		rows.list.Add(new ObjectiveDTO { sceneName = "lvl-b", id = "q1", objectiveName = "Other" });
		for (int i = 0; i < 3; i++)
			rows.list.Add(new ObjectiveDTO { sceneName = "lvl-a", id = "q" + (i + 1), objectiveName = "Q" + (i + 1), coinReward = 10 * (i + 1) });
		Resources.Register("ObjectiveCollection", rows);
		Application.LoadLevel("lvl-a");
		GameObject m = Obj("managers");
		// lvl-a is second in the list, so its id is 1 and the level-complete screen shows its
		// number as 2.
		m.AddComponent<Levels>().levels = new[] { "lvl-b", "lvl-a" };
		m.AddComponent<ProgressManager>();
		m.SetActive(true);
		// Earlier clears are saved under level id 1 before the level object is activated.
		foreach (string id in clearedBefore) ProgressManager.script.objectiveProgress.clearObjective(1, id);
		GameObject g = Obj("level");
		g.AddComponent<LevelObjectives>();
		g.AddComponent<OverlayManager>();
		ObjectiveVisuals visuals = g.AddComponent<ObjectiveVisuals>();
		for (int i = 0; i < 3; i++) {
			pics[i] = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f), 100f);
			GameObject ind = Obj("indicator");
			ind.AddComponent<Animation>();
			// Each indicator is made a prefab; the screen test later finds a copy parented under
			// the visual that shows it.
			EngineLoop.MakePrefab(ind);
			visuals.visuals.Add(new ObjectiveVisual { id = "q" + (i + 1), smallImage = pics[i], largeIndicator = ind.AddComponent<ObjectiveLargeIndicator>() });
		}
		g.SetActive(true);
	}

	/// <summary>
	/// Builds the quest HUD with an ObjectivesPanel child and an InGameObjective prefab, then
	/// activates it and steps once so its items exist before the caller reads the panel.
	/// </summary>
	ObjectivesHUD Hud(out Transform panel) {
		GameObject go = Obj("hud");
		go.AddComponent<RectTransform>();
		go.AddComponent<Canvas>();
		panel = Child<RectTransform>(go, "ObjectivesPanel");
		GameObject item = Obj("objective");
		ObjectivesHUD hud = go.AddComponent<ObjectivesHUD>();
		hud.objectivePrefab = item.AddComponent<InGameObjective>();
		hud.objectivePrefab.image = item.AddComponent<Image>();
		EngineLoop.MakePrefab(item);
		hud.title = Child<Text>(go, "title");
		hud.title.text = "QUESTS";
		go.SetActive(true);
		EngineLoop.Step();
		return hud;
	}

	static Sprite[] Icons(Transform panel) {
		// Icons of the quest items under the panel, in child order.
		return panel.GetComponentsInChildren<InGameObjective>().Select(o => o.image.sprite).ToArray();
	}

	[Fact]
	public void HudShowsTheQuestsNotClearedBeforeAndRebuildsThem() {
		LoadLevel("q2");
		ObjectivesHUD hud = Hud(out Transform panel);
		// q2 was cleared earlier, so only q1 and q3 are listed, in collection order.
		Assert.Equal(new[] { pics[0], pics[2] }, Icons(panel));
		// Rebuilding must replace the items rather than add to them: the same two icons remain.
		hud.CreateObjectives();
		EngineLoop.Step();
		Assert.Equal(new[] { pics[0], pics[2] }, Icons(panel));
		Assert.Equal("QUESTS", hud.title.text);
	}

	[Fact]
	public void CompletingAQuestInPlayMakesThePlayerReactOnceAndCountsIt() {
		GameScene s = Load();
		EngineLoop.Run(1.05f);
		int events = 0;
		Tracker.onObjectiveCompleted += o => events++;
		Material decal = s.anim.decal.GetComponent<MeshRenderer>().material;
		Tracker.CompleteObjective("jumps");
		// Completing the same quest twice raises onObjectiveCompleted and counts only once.
		Tracker.CompleteObjective("jumps");
		EngineLoop.Run(0.28f);
		Assert.Equal(1, events);
		// Within 0.28 s the player reacts with 100 particles, the completion sound, a spine wobble
		// and blue horn lights; the decal color changes only later.
		Assert.Equal(100, s.anim._objectiveParticles.emittedCount);
		Assert.True(GameObject.Find("objective-complete-realtime-1").GetComponent<AudioSource>().isPlaying);
		Assert.True(s.anim.spine.wobbleAmount > 0.1f);
		Color horn = s.anim.lights.leftHornTip.color;
		Assert.True(horn.b > 0.8f && horn.g < 0.1f);
		EngineLoop.Run(0.5f);
		Assert.True(decal.color.g < 0.9f);
		Assert.Equal(1, Tracker.getRemainingObjectivesCount());
		Assert.Equal(0.5f, Tracker.getTotalCompletetionRatio());
	}

	/// <summary>
	/// Builds an ObjectivesScreen around a large-visual prefab and the given collection; shown is
	/// called through onObjectivesShown.
	/// </summary>
	ObjectivesScreen Screen(ObjectiveCollection collection, System.Action shown) {
		ObjectiveVisualLarge prefab = New<ObjectiveVisualLarge>(v => {
			v.title = Child<Text>(v, "title");
			v.reward = Child<Text>(v, "reward");
		}, true);
		return New<ObjectivesScreen>(sc => {
			sc.objectiveContainerPrefab = prefab;
			sc.objectivesContainer = Child<RectTransform>(sc, "container");
			sc.onObjectivesShown = () => shown();
			Set(sc, "_collectionObjectives", collection);
		});
	}

	static ObjectiveVisualLarge[] Shown(ObjectivesScreen screen) {
		// Large visuals under the container, in child order.
		return screen.objectivesContainer.GetComponentsInChildren<ObjectiveVisualLarge>();
	}

	[Fact]
	public void ObjectivesScreenRecordsThisPlaysQuestsAndShowsEachAfterThePrevious() {
		LoadLevel("q2");
		// q2 was cleared earlier, so only q3 and q1 are new. The screen counts 2 and both are
		// saved.
		foreach (string id in new[] { "q3", "q2", "q1" }) Tracker.CompleteObjective(id);
		int shown = 0;
		ObjectivesScreen screen = Screen(rows, () => shown++);
		Assert.Equal(2, screen.ObjectivesCleared());
		ObjectiveProgress op = ProgressManager.script.objectiveProgress;
		Assert.True(op.isObjectiveCleared(1, "q1") && op.isObjectiveCleared(1, "q3"));
		screen.ShowCompletedObjectives();
		// Visuals appear in completion order, so q3 comes first, ahead of its collection position.
		EngineLoop.Run(2f);
		ObjectiveVisualLarge first = Shown(screen).Single();
		Assert.Equal(new[] { "q3", "Q3", "+30" }, new[] { first.objective.getId(), first.title.text, first.reward.text });
		Assert.True(first.indicator.transform.parent == first.transform && first.indicator.GetComponent<Animation>().isPlaying);
		// By 3 s the first indicator is hidden and the q1 visual shown. onObjectivesShown fires
		// after 3 s and by 6 s.
		EngineLoop.Run(1f);
		Assert.False(first.indicator.gameObject.activeSelf);
		Assert.Equal("Q1", Shown(screen)[1].title.text);
		Assert.Equal(0, shown);
		EngineLoop.Run(3f);
		Assert.Equal(1, shown);
	}

	[Fact]
	public void SkipShowsTheNextAtOnceAndAQuestWithoutARowReadsDash() {
		LoadLevel();
		Tracker.CompleteObjective("q3");
		Tracker.CompleteObjective("q1");
		ObjectiveCollection partial = ScriptableObject.CreateInstance<ObjectiveCollection>();
		// rows[3] is q3, so in this collection q1 has no row.
		partial.list.Add(rows.list[3]);
		int shown = 0;
		ObjectivesScreen screen = Screen(partial, () => shown++);
		screen.ShowCompletedObjectives();
		EngineLoop.Step();
		// Skipping shrinks the current visual to zero scale and shows the next one at once; q1,
		// having no row, reads "-" and "+0".
		screen.SkipToNextObjective();
		ObjectiveVisualLarge[] v = Shown(screen);
		Assert.Equal(Vector3.zero, v[0].transform.localScale);
		Assert.Equal(new[] { "-", "+0" }, new[] { v[1].title.text, v[1].reward.text });
		// Skipping past the last visual calls onObjectivesShown right away.
		screen.SkipToNextObjective();
		Assert.Equal(1, shown);
	}

	[Fact]
	public void WithNoQuestDoneTheScreenIsShownAfterHalfASecond() {
		LoadLevel();
		int shown = 0;
		// With nothing completed, onObjectivesShown has to fire between 0.45 and 0.55 s.
		Screen(rows, () => shown++).ShowCompletedObjectives();
		EngineLoop.Run(0.45f);
		Assert.Equal(0, shown);
		EngineLoop.Run(0.1f);
		Assert.Equal(1, shown);
	}

	/// <summary>
	/// Builds a LevelCompleteScreen with four fading texts, a stamina target, particles, an
	/// animated line, a golden material and level info naming lvl-a "Forest", then shows it and
	/// runs one second.
	/// </summary>
	LevelCompleteScreen Complete() {
		GameObject go = Obj("level-complete");
		LevelCompleteScreen sc = go.AddComponent<LevelCompleteScreen>();
		Text[] texts = new Text[4];
		for (int i = 0; i < 4; i++) {
			GameObject t = Obj("text", go);
			t.AddComponent<FadeToggleAnimation>();
			texts[i] = t.AddComponent<Text>();
		}
		// Texts are assigned in creation order: name, complete, number and objectives.
		sc.levelName = texts[0]; sc.levelComplete = texts[1]; sc.levelNumber = texts[2]; sc.objectivesText = texts[3];
		sc.staminaTarget = Obj("stamina", go).transform;
		sc.objectivesTextParticles = Child<ParticleSystem>(go, "particles");
		sc.objectivesTextParticles.gameObject.SetActive(false);
		GameObject line = Obj("line", go);
		Shader shader = Shader.Find("Sprites/Default");
		line.AddComponent<MeshRenderer>().sharedMaterial = new Material(shader);
		line.AddComponent<DrawLineAnimated>();
		// Naming the golden material lets the test recognise it on the line later.
		Set(sc, "_goldenMaterial", new Material(shader) { name = "golden" });
		LevelInfoCollection info = ScriptableObject.CreateInstance<LevelInfoCollection>();
		info.list.Add(new LevelInfoDTO { sceneName = "lvl-a", id = "LevelInfo", levelName = "Forest", isFree = true });
		Set(sc, "_collection", info);
		go.SetActive(true);
		EngineLoop.Step();
		sc.show();
		EngineLoop.Run(1f);
		return sc;
	}

	[Fact]
	public void LevelCompleteWithAllQuestsDoneTurnsGold() {
		LoadLevel("q2");
		// With q2 cleared earlier and q1 and q3 completed now, every quest is done. The texts turn
		// gold, the line gets the golden material with _Cutoff 0, the particles show and the
		// stamina target is hidden.
		Tracker.CompleteObjective("q1");
		Tracker.CompleteObjective("q3");
		LevelCompleteScreen sc = Complete();
		Assert.Equal(new[] { "Forest", "2", "ALL QUESTS COMPLETED" }, new[] { sc.levelName.text, sc.levelNumber.text, sc.objectivesText.text });
		Assert.False(sc.staminaTarget.gameObject.activeSelf);
		Material line = sc.GetComponentInChildren<DrawLineAnimated>().GetComponent<MeshRenderer>().sharedMaterial;
		Assert.StartsWith("golden", line.name);
		Assert.Equal(0f, line.GetFloat("_Cutoff"));
		Assert.True(sc.objectivesTextParticles.gameObject.activeSelf);
		Assert.Equal(Colors.goldColor.b, sc.levelName.color.b, 2);
		Assert.Equal(Colors.goldColor.b, sc.objectivesText.color.b, 2);
	}

	[Fact]
	public void HudWithEveryQuestClearedBeforeReadsAllQuestsCleared() {
		// With all three cleared earlier, the HUD lists nothing and its title changes from
		// "QUESTS".
		LoadLevel("q1", "q2", "q3");
		ObjectivesHUD hud = Hud(out Transform panel);
		Assert.Empty(Icons(panel));
		Assert.Equal("ALL QUESTS CLEARED", hud.title.text);
	}
}
