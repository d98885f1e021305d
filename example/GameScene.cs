/*
 * Build registers a two-quest objective collection, loads the named scene, and fills a managers
 * object and a HUD. Load calls Build for the first level, adds the level tracker and the play
 * field, and Bunny assembles the character's hierarchy. Obj leaves an object that has no parent
 * inactive. Build, Load and Bunny give such roots their components and fields and only then
 * activate them or make them prefabs, so their components' Awake runs with the fields already set.
 * Set writes private fields through reflection, and the returned GameScene keeps the handles a
 * caller inspects.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The scenes as the game's scene files hold them, built from the project's classes: the kept managers with their
// overlays and the HUD, and for a level its tracker, bounds, camera, ground (layer 8, top at y = 0), entrance, exit and player.
public class GameScene {
	public const string Level = "level1";
	public UIBasicStats hud;
	public Button staminaButton;
	public CharacterBunny bunny;
	public PlayerAnimation anim;
	public SpriteRenderer body;
	public GameObject exit;

	public static GameScene Build(string scene) {
		// The ids pickups and jumps are counters that LevelObjectives.GetCounter reads, and Load
		// places exactly two pickup triggers to meet the target of 2.
		ObjectiveCollection objectives = ScriptableObject.CreateInstance<ObjectiveCollection>();
		objectives.list.Add(new ObjectiveDTO { sceneName = Level, id = "pickups", objectiveName = "COLLECT 2", coinReward = 10, target = 2 });
		objectives.list.Add(new ObjectiveDTO { sceneName = Level, id = "jumps", objectiveName = "JUMP 3 TIMES", coinReward = 20, target = 3 });
		Resources.Register("ObjectiveCollection", objectives);
		Application.LoadLevel(scene);
		GameScene s = new GameScene();
		GameObject m = Obj("managers");
		// LevelObjectives.Awake asks Levels for an id by the loaded scene's name, which is Level,
		// the first entry in this list.
		m.AddComponent<Levels>().levels = new[] { Level, "level2" };
		foreach (System.Type t in new[] { typeof(ScreenManager), typeof(ProgressManager), typeof(SessionData),
			typeof(Pause), typeof(PerformanceDetect), typeof(EventSystem), typeof(UIInputManager), typeof(AnalyticsManager), typeof(TextEffect),
			typeof(ShopManager), typeof(StaminaManager), typeof(MainAudioListener) })
			m.AddComponent(t);
		m.AddComponent<Retention>().lightningsInterval = 10;
		foreach (string sound in new[] { "die-1", "objective-complete-realtime-1" }) Child<AudioSource>(m, sound);
		m.AddComponent<SoundEffects>();
		// Each overlay is made a prefab instead of being activated; the setups fill each overlay's
		// child fields, and the score overlay gets the objectives collection built above.
		m.AddComponent<OverlayManager>().overlays.AddRange(new Overlay[] {
			New<OverlayCoinIAP>(null, true), New<OverlayEnergy>(null, true), New<OverlayLoading>(null, true),
			New<OverlaySkip>(null, true), New<OverlayScore>(o => Score(o, objectives), true),
			New<OverlayObjective>(o => Alert(o), true),
			New<OverlayHoldConfirm>(o => { Alert(o); o.confirmText = Child<Text>(o, "confirm"); o.button = Child<HoldButton>(o, "button"); }, true),
			New<OverlayDead>(o => o.dieText = Child<Text>(o, "die"), true),
			New<OverlaySettings>(o => { o.settingsIcon = Child<Image>(o, "icon"); Set(o, "_volumeSlider", Child<Slider>(o, "slider")); }, true)
		});
		// Components added to an inactive object wait for activation, so this line runs every
		// manager's Awake with the fields above already in place.
		m.SetActive(true);
		s.hud = New<UIBasicStats>(h => {
			h.settings = Child<RectTransform>(h, "settings");
			h.objectivesCount = Child<RectTransform>(h, "objectivesCount");
			h.energy = Child<RectTransform>(h, "energy");
			h.back = Child<RectTransform>(h, "back");
			Set(h, "_buttonStamina", s.staminaButton = Child<Button>(h, "stamina"));
			s.staminaButton.gameObject.AddComponent<UIClickAnimation>();
		});
		return s;
	}

	public static GameScene Load(bool worldStartZoom = false) {
		GameScene s = Build(Level);
		GameObject level = Obj("level");
		level.AddComponent<LevelInfo>().bounds = new Bounds(Vector3.zero, new Vector3(80f, 80f));
		level.AddComponent<LevelObjectives>();
		ObjectiveVisuals visuals = level.AddComponent<ObjectiveVisuals>();
		foreach (string id in new[] { "pickups", "jumps" }) {
			GameObject indicator = Obj(id + "-indicator");
			indicator.AddComponent<Animation>();
			EngineLoop.MakePrefab(indicator);
			visuals.visuals.Add(new ObjectiveVisual { id = id, largeIndicator = indicator.AddComponent<ObjectiveLargeIndicator>() });
		}
		// The level object is activated after the managers, so LevelObjectives.Awake, which reads
		// Levels.script and ProgressManager.script, runs after their Awake.
		level.SetActive(true);
		New<Camera>(c => c.gameObject.AddComponent<CameraStartZoom>().useWorldStartZoom = worldStartZoom);
		New<PlatformResizer>(p => {
			p.size = new Vector2(200f, 40f);
			// With the 200 by 40 size centred at y = -20, the top edge is -20 + 40 / 2 = 0.
			Obj("ground", p, 0f, -20f).AddComponent<BoxCollider2D>().gameObject.layer = 8;
		});
		GameObject entrance = Obj("entrance", null, -2f, 0.5f);
		entrance.tag = "entrance";
		entrance.AddComponent<Entrance>();
		entrance.SetActive(true);
		// Trigger objects are active from creation, so Pickup and Exit wake as soon as they are
		// added; the pickups at x = 12 and 18 lie before the exit at x = 30.
		foreach (float x in new[] { 12f, 18f }) Trigger("pickup", new Vector3(x, 0.5f)).AddComponent<Pickup>();
		s.exit = Trigger("exit", new Vector3(30f, 0.5f), 3f);
		s.exit.AddComponent<Exit>();
		s.Bunny();
		return s;
	}

	void Bunny() {
		// The character starts on the entrance at (-2, 0.5) and stays inactive until the last
		// line, so every part below is wired before any Awake.
		GameObject b = Obj("bunny", null, -2f, 0.5f);
		b.AddComponent<Rigidbody2D>().gravityScale = 0f;
		// Radius 0.5 matches GroundContact's clamp at y = 0.5, where the circle's bottom meets the
		// ground top at 0.
		b.AddComponent<CircleCollider2D>().radius = 0.5f;
		foreach (System.Type t in new[] { typeof(Maskable), typeof(AvarageSpeed), typeof(GroundContact) }) b.AddComponent(t);
		Obj("raycast-left", b, -0.4f);
		Obj("raycast-center", b);
		Obj("cam-target", b);
		GameObject a = Obj("animation", b);
		anim = a.AddComponent<PlayerAnimation>();
		a.AddComponent<Animator>();
		a.AddComponent<ParticleInstantiator>().particles = New<ParticleSystem>(null, true);
		anim._objectiveParticles = Child<ParticleSystem>(a, "objective-particles");
		Obj("character-mouth-1", a, 0.4f, 0.2f);
		body = Child<SpriteRenderer>(a, "body");
		// 50 pixels at 100 per unit give a 0.5-unit square sprite pivoted at its centre, reused
		// below as the only break-apart piece.
		body.sprite = Sprite.Create(new Texture2D(50, 50), new Rect(0, 0, 50, 50), new Vector2(0.5f, 0.5f), 100f);
		b.AddComponent<BreakapartEffect>().pieceSprites = new[] { body.sprite };
		GameObject sp = Obj("spine", body);
		sp.AddComponent<CircleCollider2D>().radius = 0.1f;
		sp.AddComponent<Rigidbody2D>().isKinematic = true;
		Obj("end", sp, -3f);
		anim.spine = sp.AddComponent<Spine>();
		anim.bodyBase = Child<BodyBase>(a, "body-base");
		anim.bodyFur = Child<BodyFur>(a, "body-fur");
		// BodyFur is handled as a BodyBase here, so both parts get the shared spine and two part
		// transforms of their own.
		foreach (BodyBase part in new[] { anim.bodyBase, anim.bodyFur }) {
			part.spine = anim.spine;
			part.parts = new[] { Obj("p0", part).transform, Obj("p1", part).transform };
		}
		anim.decal = Child<CharacterDecal>(a, "decal");
		anim.decal.gameObject.AddComponent<MeshRenderer>().sharedMaterial = body.sharedMaterial;
		anim.decal.curveYoyo = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		anim.decal.color1 = Color.white;
		anim.decal.color2 = Color.red;
		HornLights lights = anim.lights = Child<HornLights>(a, "horns");
		lights.lightMaterial = body.sharedMaterial;
		lights.colors = new[] { Color.white, new Color(0f, 0f, 1f), new Color(0f, 1f, 0f), new Color(1f, 1f, 0f), new Color(1f, 0f, 1f), Color.red };
		lights.leftHornTip = lights.leftHornSpriteLight = Obj("left-tip", lights, -0.2f, 0.5f).AddComponent<SpriteRenderer>();
		lights.rightHornTip = lights.rightHornSpriteLight = Obj("right-tip", lights, 0.2f, 0.5f).AddComponent<SpriteRenderer>();
		lights.leftLight = Light(lights.leftHornTip.transform);
		lights.rightLight = Light(lights.rightHornTip.transform);
		Set(anim, "_character", bunny = b.AddComponent<CharacterBunny>());
		// T is given as Character because the field is declared there; GetField on CharacterBunny
		// would not return a base class's private field.
		Set<Character>(bunny, "_rubblePusher", new GameObject("rubble-pusher").transform);
		bunny._animation = anim;
		b.SetActive(true);
	}

	static DynamicLight Light(Transform tip) {
		WorldOffsetFromPoint light = Child<WorldOffsetFromPoint>(tip, "light");
		light.point = tip;
		return light.gameObject.AddComponent<DynamicLight>();
	}

	// The score overlay: this play's quests one by one, then the level-complete screen.
	static void Score(OverlayScore o, ObjectiveCollection objectives) {
		ObjectivesScreen quests = o.objectivesScreen = Child<ObjectivesScreen>(o, "objectives");
		quests.objectiveContainerPrefab = New<ObjectiveVisualLarge>(v => { v.title = Child<Text>(v, "title"); v.reward = Child<Text>(v, "reward"); }, true);
		quests.objectivesContainer = Child<RectTransform>(quests, "container");
		// This is the same collection registered in Build, whose rows hold the two quests of
		// Level.
		Set(quests, "_collectionObjectives", objectives);
		LevelCompleteScreen c = o.levelCompleteScreen = Child<LevelCompleteScreen>(o, "level-complete");
		c.levelName = Fading(c, "name");
		c.levelNumber = Fading(c, "number");
		c.levelComplete = Fading(c, "complete", "LEVEL COMPLETE");
		c.objectivesText = Fading(c, "quests", "QUESTS");
		c.staminaTarget = Obj("stamina", c).transform;
		(c.objectivesTextParticles = Child<ParticleSystem>(c, "particles")).gameObject.SetActive(false);
		Set(c, "_goldenMaterial", new Material(Shader.Find("Sprites/Default")) { name = "golden" });
		LevelInfoCollection info = ScriptableObject.CreateInstance<LevelInfoCollection>();
		info.list.Add(new LevelInfoDTO { sceneName = Level, id = "LevelInfo", levelName = "FIRST STEPS", isFree = true });
		info.list.Add(new LevelInfoDTO { sceneName = "level2", id = "LevelInfo", levelName = "THE FLIP" });
		Set(c, "_collection", info);
	}

	/// <summary>
	/// Program spots the level-complete screen by the alpha of the complete text, which is faded
	/// through the FadeToggleAnimation added here.
	/// </summary>
	static Text Fading(Component parent, string name, string text = "") {
		Text t = Child<Text>(parent, name);
		t.text = text;
		t.gameObject.AddComponent<FadeToggleAnimation>();
		return t;
	}

	static void Alert(OverlayAlert o) {
		o.title = Child<Text>(o, "title");
		o.content = Child<Text>(o, "content");
	}

	// A new object, inactive at the top of the scene until built, or placed under its parent.
	public static GameObject Obj(string name, Object parent = null, float x = 0f, float y = 0f) {
		GameObject go = new GameObject(name);
		go.SetActive(parent != null);
		// A parent that is neither a GameObject nor a Component fails the cast. Because the world
		// position is not kept, x and y are local to the parent, or world coordinates for an
		// object at the top.
		if (parent != null) go.transform.SetParent(parent is GameObject g ? g.transform : ((Component)parent).transform, false);
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	public static T Child<T>(Object parent, string name) where T : Component {
		// Under an already active parent, the component would wake before the caller sets its
		// fields; every caller in this file parents to objects that are still inactive.
		return Obj(name, parent).AddComponent<T>();
	}

	// Built with its serialized values set before Awake, as a scene object or a prefab asset.
	public static T New<T>(System.Action<T> setup = null, bool prefab = false) where T : Component {
		T c = Obj(typeof(T).Name).AddComponent<T>();
		if (setup != null) setup(c);
		if (prefab) EngineLoop.MakePrefab(c.gameObject);
		else c.gameObject.SetActive(true);
		return c;
	}

	public static void Set<T>(T target, string field, object value) {
		// Finds non-public instance fields declared on T itself; an unknown name makes GetField
		// return null, and SetValue then throws NullReferenceException.
		typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	public static GameObject Trigger(string tag, Vector3 pos, float size = 1f) {
		GameObject go = new GameObject(tag) { tag = tag };
		go.transform.position = pos;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = Vector2.one * size;
		box.isTrigger = true;
		return go;
	}

	// The stand-in has no collision response: this keeps the body on the ground's top as the engine's contact would.
	public class GroundContact : MonoBehaviour {
		void FixedUpdate() {
			Rigidbody2D rb = GetComponent<Rigidbody2D>();
			if (rb.isKinematic || rb.position.y >= 0.5f) return;
			// For example, a body at y = 0.4 falling at -3 goes back to y = 0.5 with vertical
			// speed 0, while an upward speed survives the Max.
			rb.position = new Vector2(rb.position.x, 0.5f);
			rb.velocity = new Vector2(rb.velocity.x, Mathf.Max(rb.velocity.y, 0f));
		}
	}
}
