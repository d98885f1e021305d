using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// A level scene as the game's hold it: managers, ground (layer 8, top at y = 0), entrance, exit, the player.
public class CharacterScene {
	public const string Level = "level1";
	public CharacterBunny bunny;
	public PlayerAnimation anim;
	public SpriteRenderer body;
	public GameObject exit;

	public static CharacterScene Load(bool worldStartZoom = false) {
		CharacterScene s = new CharacterScene();
		System.Action<string> build = name => s.Build(worldStartZoom);
		EngineLoop.onSceneLoad += build;
		Application.LoadLevel(Level);
		EngineLoop.onSceneLoad -= build;
		return s;
	}

	public static GameObject Trigger(string tag, Vector3 pos, float size = 1f) {
		GameObject go = new GameObject(tag) { tag = tag };
		go.transform.position = pos;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = Vector2.one * size;
		box.isTrigger = true;
		return go;
	}

	static void Set<T>(T target, string field, object value) {
		typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f) {
		GameObject go = new GameObject(name);
		go.SetActive(parent != null);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	static T Prefab<T>() where T : Component {
		T c = Obj(typeof(T).Name).AddComponent<T>();
		EngineLoop.MakePrefab(c.gameObject);
		return c;
	}

	void Build(bool worldStartZoom) {
		ObjectiveCollection objectives = ScriptableObject.CreateInstance<ObjectiveCollection>();
		foreach (string id in new[] { "coins", "flips" }) objectives.list.Add(new ObjectiveDTO { sceneName = Level, id = id });
		Resources.Register("ObjectiveCollection", objectives);
		GameObject m = Obj("managers");
		m.AddComponent<Levels>().levels = new[] { Level };
		foreach (System.Type t in new[] { typeof(ScreenManager), typeof(ProgressManager), typeof(SessionData), typeof(ValtatorObjectives),
			typeof(Pause), typeof(PerformanceDetect), typeof(EventSystem), typeof(UIInputManager), typeof(AnalyticsManager), typeof(TextEffect) })
			m.AddComponent(t);
		OverlayDead dead = Prefab<OverlayDead>();
		dead.dieText = dead.gameObject.AddComponent<Text>();
		m.AddComponent<OverlayManager>().overlays.AddRange(new Overlay[] { dead, Prefab<OverlayScore>() });
		m.AddComponent<LevelInfo>().bounds = new Bounds(Vector3.zero, new Vector3(80f, 80f));
		Obj("die-1", m).AddComponent<AudioSource>();
		m.AddComponent<SoundEffects>();
		m.SetActive(true);
		GameObject cam = Obj("camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraStartZoom>().useWorldStartZoom = worldStartZoom;
		cam.SetActive(true);
		GameObject platform = Obj("platform");
		platform.AddComponent<PlatformResizer>().size = new Vector2(200f, 40f);
		Obj("ground", platform, 0f, -20f).AddComponent<BoxCollider2D>().gameObject.layer = 8;
		platform.SetActive(true);
		GameObject entrance = Obj("entrance", null, -2f, 0.5f);
		entrance.tag = "entrance";
		entrance.AddComponent<Entrance>();
		entrance.SetActive(true);
		exit = Trigger("exit", new Vector3(30f, 0.5f), 3f);
		exit.AddComponent<Exit>();

		GameObject b = Obj("bunny", null, -2f, 0.5f);
		b.AddComponent<Rigidbody2D>().gravityScale = 0f;
		b.AddComponent<CircleCollider2D>().radius = 0.5f;
		foreach (System.Type t in new[] { typeof(Maskable), typeof(AvarageSpeed), typeof(GroundContact) }) b.AddComponent(t);
		Obj("raycast-left", b, -0.4f);
		Obj("raycast-center", b);
		Obj("cam-target", b);
		GameObject a = Obj("animation", b);
		anim = a.AddComponent<PlayerAnimation>();
		a.AddComponent<Animator>();
		a.AddComponent<ParticleInstantiator>().particles = Prefab<ParticleSystem>();
		anim._objectiveParticles = Obj("objective-particles", a).AddComponent<ParticleSystem>();
		Obj("character-mouth-1", a, 0.4f, 0.2f);
		body = Obj("body", a).AddComponent<SpriteRenderer>();
		body.sprite = Sprite.Create(new Texture2D(50, 50), new Rect(0, 0, 50, 50), new Vector2(0.5f, 0.5f), 100f);
		b.AddComponent<BreakapartEffect>().pieceSprites = new[] { body.sprite };
		GameObject sp = Obj("spine", body.gameObject);
		sp.AddComponent<CircleCollider2D>().radius = 0.1f;
		sp.AddComponent<Rigidbody2D>().isKinematic = true;
		Obj("end", sp, -3f);
		anim.spine = sp.AddComponent<Spine>();
		anim.bodyBase = Obj("body-base", a).AddComponent<BodyBase>();
		anim.bodyFur = Obj("body-fur", a).AddComponent<BodyFur>();
		foreach (BodyBase part in new[] { anim.bodyBase, anim.bodyFur }) {
			part.spine = anim.spine;
			part.parts = new[] { Obj("p0", part.gameObject).transform, Obj("p1", part.gameObject).transform };
		}
		anim.decal = Obj("decal", a).AddComponent<CharacterDecal>();
		anim.decal.gameObject.AddComponent<MeshRenderer>().sharedMaterial = body.sharedMaterial;
		anim.decal.curveYoyo = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		anim.decal.color1 = Color.white;
		anim.decal.color2 = Color.red;
		HornLights lights = anim.lights = Obj("horns", a).AddComponent<HornLights>();
		lights.lightMaterial = body.sharedMaterial;
		lights.colors = new[] { Color.white, new Color(0f, 0f, 1f), new Color(0f, 1f, 0f), new Color(1f, 1f, 0f), new Color(1f, 0f, 1f), Color.red };
		lights.leftHornTip = lights.leftHornSpriteLight = Obj("left-tip", lights.gameObject, -0.2f, 0.5f).AddComponent<SpriteRenderer>();
		lights.rightHornTip = lights.rightHornSpriteLight = Obj("right-tip", lights.gameObject, 0.2f, 0.5f).AddComponent<SpriteRenderer>();
		lights.leftLight = Light(lights.leftHornTip.transform);
		lights.rightLight = Light(lights.rightHornTip.transform);
		Set<PlayerAnimation>(anim, "_character", bunny = b.AddComponent<CharacterBunny>());
		Set<Character>(bunny, "_rubblePusher", new GameObject("rubble-pusher").transform);
		bunny._animation = anim;
		b.SetActive(true);
	}

	static DynamicLight Light(Transform tip) {
		GameObject go = Obj("light", tip.gameObject);
		go.AddComponent<WorldOffsetFromPoint>().point = tip;
		return go.AddComponent<DynamicLight>();
	}

	// The stand-in has no collision response: this keeps the body on the ground's top as the engine's contact would.
	public class GroundContact : MonoBehaviour {
		void FixedUpdate() {
			Rigidbody2D rb = GetComponent<Rigidbody2D>();
			if (rb.isKinematic || rb.position.y >= 0.5f) return;
			rb.position = new Vector2(rb.position.x, 0.5f);
			rb.velocity = new Vector2(rb.velocity.x, Mathf.Max(rb.velocity.y, 0f));
		}
	}
}
