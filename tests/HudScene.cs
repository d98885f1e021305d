using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class HudScene {
	public static UIBasicStats hud;
	public static Button staminaButton;
	public static List<string> loads = new List<string>();

	public static void Build(string scene) {
		Resources.Register("ObjectiveCollection", ScriptableObject.CreateInstance<ObjectiveCollection>());
		Application.LoadLevel(scene);
		loads.Clear();
		EngineLoop.onSceneLoad += loads.Add;
		New<Levels>(m => {
			m.levels = new[] { "level1", "level2" };
			GameObject g = m.gameObject;
			g.AddComponent<ScreenManager>();
			g.AddComponent<ProgressManager>();
			g.AddComponent<ShopManager>();
			g.AddComponent<StaminaManager>();
			g.AddComponent<Retention>().lightningsInterval = 10;
			g.AddComponent<MainAudioListener>();
			g.AddComponent<OverlayManager>().overlays = new List<Overlay> {
				Prefab<OverlayCoinIAP>(), Prefab<OverlayEnergy>(), Prefab<OverlayLoading>(), Prefab<OverlaySkip>(), Prefab<OverlayScore>(),
				Prefab<OverlayObjective>(o => Alert(o)),
				Prefab<OverlayHoldConfirm>(o => { Alert(o); o.confirmText = Child<Text>(o, "confirm"); o.button = Child<HoldButton>(o, "button"); }),
				Prefab<OverlayDead>(o => o.dieText = Child<Text>(o, "die")),
				Prefab<OverlaySettings>(o => { o.settingsIcon = Child<Image>(o, "icon"); Set(o, "_volumeSlider", Child<Slider>(o, "slider")); })
			};
		});
		hud = New<UIBasicStats>(h => {
			h.settings = Child<RectTransform>(h, "settings");
			h.objectivesCount = Child<RectTransform>(h, "objectivesCount");
			h.energy = Child<RectTransform>(h, "energy");
			h.back = Child<RectTransform>(h, "back");
			Set(h, "_buttonStamina", staminaButton = Child<Button>(h, "stamina"));
			staminaButton.gameObject.AddComponent<UIClickAnimation>();
		});
	}

	public static T New<T>(System.Action<T> setup = null, bool prefab = false) where T : Component {
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (setup != null) setup(c);
		if (prefab) EngineLoop.MakePrefab(go);
		else go.SetActive(true);
		return c;
	}

	static Overlay Prefab<T>(System.Action<T> setup = null) where T : Overlay {
		return New(setup, true);
	}

	static void Alert(OverlayAlert o) {
		o.title = Child<Text>(o, "title");
		o.content = Child<Text>(o, "content");
	}

	public static T Child<T>(Component parent, string name) where T : Component {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	public static void Set(object o, string field, object value) {
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
	}
}
