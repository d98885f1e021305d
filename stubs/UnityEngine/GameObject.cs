// Stand-in for UnityEngine.GameObject (the Unity engine is the host and is not here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal bool prefab, kept, activeSelfRaw = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; private set; }
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfRaw;
		public bool activeInHierarchy => activeSelfRaw && (transform._parent == null || transform._parent.go.activeInHierarchy);
		internal bool doomed => pendingDestroy || transform._parent != null && transform._parent.go.doomed;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			_name = name;
			Attach(transform = new Transform());
			EngineLoop.objects.Add(this);
		}
		public GameObject(string name, params Type[] components) : this(name) { foreach (Type t in components) AddComponent(t); }

		public void SetActive(bool value) {
			// Unity throws MissingReferenceException here; this stub throws
			// InvalidOperationException with the same message.
			if (destroyed) throw new InvalidOperationException($"The object of type 'GameObject' has been destroyed but you are still trying to access it ({name}).");
			if (activeSelfRaw == value) return;
			bool was = activeInHierarchy;
			activeSelfRaw = value;
			if (!was && activeInHierarchy) EngineLoop.Wake(this);
			else if (was && !value) EngineLoop.Sleep(this);
		}

		internal void Attach(Component c) { c.go = this; comps.Add(c); }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			if (c is Transform t) {
				Transform old = transform;
				t.go = this;
				t.CopyLocal(old);
				if ((t._parent = old._parent) != null) t._parent.children[t._parent.children.IndexOf(old)] = t;
				foreach (Transform ch in old.children) { ch._parent = t; t.children.Add(ch); }
				comps[comps.IndexOf(old)] = transform = t;
				old.destroyed = true;
				return t;
			}
			Attach(c);
			if (!prefab && activeInHierarchy) EngineLoop.WakeOne(c);
			return c;
		}

		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => Tree(includeInactive).OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).OfType<T>().ToArray();
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t._parent) foreach (T c in t.go.comps.OfType<T>()) return c;
			return default(T);
		}
		IEnumerable<Component> Tree(bool inactive) => !inactive && !activeInHierarchy ? Enumerable.Empty<Component>()
			: comps.Concat(transform.children.SelectMany(t => t.go.Tree(inactive))).ToArray();

		/// <summary>
		/// Only an exact name matches here, whereas Unity also treats a name containing '/' as a
		/// hierarchy path.
		/// </summary>
		public static GameObject Find(string name) => Scene().FirstOrDefault(g => g._name == name);
		/// <summary>
		/// An undefined tag simply matches nothing and gives null here, whereas Unity throws for a
		/// tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Scene().FirstOrDefault(g => g.tag == tag);
		static IEnumerable<GameObject> Scene() => EngineLoop.objects.Where(g => !g.prefab && g.activeInHierarchy);

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) received |= EngineLoop.Call(c, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
