// Stand-in-only driver of the UnityEngine stand-in: frames, time, input, lifecycle and scene loads (the Unity engine is the host and is not here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class EngineLoop {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(double at, Object obj)> destroys = new List<(double, Object)>();
		static readonly List<(double at, Action action)> scheduled = new List<(double, Action)>();
		static readonly List<string> levels = new List<string>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static double fixedTime;
		static bool inStep;
		static string pendingLoad;

		public static event Action<string> onSceneLoad;
		internal static event Action onReset;

		public static void Reset() {
			foreach (GameObject g in objects) foreach (Object o in g.comps.Prepend<Object>(g)) o.destroyed = true;
			objects.Clear(); destroys.Clear(); scheduled.Clear(); levels.Clear();
			MonoBehaviour.ClearInvokes(); Coroutine.Clear(); PlayerPrefs.DeleteAll(); Input.Clear(); Resources.Clear(); Debug.logged.Clear(); Time.Reset();
			fixedTime = 0;
			inStep = false;
			pendingLoad = null;
			onSceneLoad = null;
			Application.loadedLevelName = "";
			DG.Tweening.TweenEngine.Reset();
			onReset?.Invoke();
		}

		public static void Step(float dt = 1f / 60f) {
			inStep = true;
			try {
				Input.BeginFrame();
				float sdt = dt * Time.timeScale;
				Time.now += sdt;
				Time.deltaTime = sdt;
				Time.unscaledDeltaTime = dt;
				Time.frameCount++;
				foreach (MonoBehaviour mb in Behaviours()) if (Live(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
				for (; fixedTime + Time.fixedDeltaTime <= Time.now + 1e-6; fixedTime += Time.fixedDeltaTime) {
					Time.deltaTime = Time.fixedDeltaTime;
					Each("FixedUpdate");
					Physics2DWorld.Step(Time.fixedDeltaTime);
				}
				Time.deltaTime = sdt;
				Each("Update");
				MonoBehaviour.RunInvokes();
				Coroutine.RunAll();
				DG.Tweening.TweenEngine.Step(sdt);
				foreach (var s in Due(scheduled, s => s.at)) s.action();
				Each("LateUpdate");
				foreach (var d in Due(destroys, d => d.at)) DestroyNow(d.obj);
			} finally {
				inStep = false;
				Input.EndFrame();
			}
			string name = pendingLoad;
			pendingLoad = null;
			if (name != null) Load(name);
		}

		static List<T> Due<T>(List<T> list, Func<T, double> at) {
			List<T> due = list.Where(x => at(x) <= Time.now + 1e-6).OrderBy(at).ToList();
			list.RemoveAll(due.Contains);
			return due;
		}

		public static void Run(float seconds, float dt = 1f / 60f) {
			for (double passed = 0; passed < seconds - 1e-6; passed += dt) Step(dt);
		}

		public static void MakePrefab(GameObject go) {
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.go.prefab = true;
			go.activeSelfRaw = true;
		}

		public static void SetKey(KeyCode key, bool down) => Input.Set(key, down);
		public static void SetMouseButton(int button, bool down) => Input.Set(KeyCode.Mouse0 + button, down);
		public static void Schedule(float delay, Action action) => scheduled.Add((Time.now + delay, action));

		internal static void LoadLevel(string name) {
			if (inStep) pendingLoad = name;
			else Load(name);
		}

		static void Load(string name) {
			foreach (GameObject g in objects.ToArray()) if (!g.prefab && g.transform._parent == null && !g.kept) DestroyNow(g);
			List<GameObject> kept = objects.Where(g => !g.prefab).ToList();
			if (!levels.Contains(name)) levels.Add(name);
			Application.loadedLevelName = name;
			Time.loadedAt = Time.now;
			onSceneLoad?.Invoke(name);
			// The number passed to OnLevelWasLoaded is this name's place in the order scenes were
			// first loaded this session, not its build index as in Unity.
			foreach (GameObject g in kept) foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && g.activeInHierarchy) Call(mb, "OnLevelWasLoaded", levels.IndexOf(name), true);
		}

		static IEnumerable<MonoBehaviour> Behaviours() => objects.Where(g => !g.prefab).SelectMany(g => g.comps).OfType<MonoBehaviour>().ToArray();
		static bool Live(MonoBehaviour mb) => mb.awoken && mb.enabled && !mb.destroyed && !mb.pendingDestroy && mb.go.activeInHierarchy && !mb.go.doomed;
		static void Each(string message) { foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Live(mb)) Call(mb, message); }

		internal static void Wake(GameObject go) {
			if (go.prefab || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.comps.ToArray()) WakeOne(c);
			foreach (Transform t in go.transform.children.ToArray()) if (t.go.activeSelf) Wake(t.go);
		}

		internal static void WakeOne(Component c) {
			if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.go.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void Sleep(GameObject go) {
			foreach (Component c in go.comps.ToArray()) if (c is MonoBehaviour mb && mb.awoken) {
				mb.StopAllCoroutines();
				if (mb.enabled) Call(mb, "OnDisable");
			}
			foreach (Transform t in go.transform.children.ToArray()) if (t.go.activeSelf) Sleep(t.go);
		}

		internal static void QueueDestroy(Object obj, float t) {
			destroys.Add((Time.now + t, obj));
			obj.pendingDestroy |= t <= 0f;
		}

		internal static void DestroyNow(Object obj) {
			// Destroying a Transform is silently ignored here; Unity refuses it too but logs an
			// error.
			if (obj.destroyed || obj is Transform) return;
			if (obj is GameObject g) {
				bool active = g.activeInHierarchy;
				g.transform._parent?.children.Remove(g.transform);
				g.transform._parent = null;
				Kill(g, active);
			} else if (obj is Component c) {
				Kill(c, c.go.activeInHierarchy);
				c.go.comps.Remove(c);
			} else {
				Call(obj, "OnDestroy");
				obj.destroyed = true;
			}
		}

		static void Kill(GameObject g, bool active) {
			foreach (Component c in g.comps.ToArray()) Kill(c, active);
			foreach (Transform t in g.transform.children.ToArray()) Kill(t.go, active && t.go.activeSelf);
			g.destroyed = true;
			objects.Remove(g);
		}

		static void Kill(Component c, bool active) {
			if (c is MonoBehaviour mb && mb.awoken) {
				if (active && mb.enabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
				mb.CancelInvoke();
				mb.StopAllCoroutines();
			}
			c.destroyed = true;
		}

		internal static MethodInfo Find(Type type, string name, bool withArg) {
			if (methods.TryGetValue((type, name, withArg), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType) {
				var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1).ToArray();
				m = found.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? found.FirstOrDefault();
			}
			return methods[(type, name, withArg)] = m;
		}

		// Messages may be private and may omit their parameter; an exception in one surfaces to the caller.
		internal static bool Call(Object target, string name, object arg = null, bool withArg = false) {
			MethodInfo m = Find(target.GetType(), name, withArg);
			if (m == null) return false;
			object result = null;
			// The exception propagates, so during Step every later message that frame is skipped,
			// unlike Unity, which logs it and goes on calling the other objects.
			try { result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			return true;
		}
	}
}
