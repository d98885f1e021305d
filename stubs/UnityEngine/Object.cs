// Stand-in for UnityEngine.Object (the Unity engine is the host and is not here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed, pendingDestroy;
		internal string _name = "";

		public string name {
			get => this is Component c ? c.go?._name : _name;
			set { if (this is Component c) c.go._name = value; else _name = value; }
		}

		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;

		public static void Destroy(Object obj, float t = 0f) { if ((object)obj != null) EngineLoop.QueueDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.go;
			if (go != null) go.kept = true;
		}

		public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() => EngineLoop.objects.ToArray().Where(g => !g.prefab && g.activeInHierarchy)
			.SelectMany(g => g.comps.Prepend<object>(g)).OfType<T>().ToArray();

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

		static Object Clone(Object original, Transform parent) {
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (original is ScriptableObject) return (Object)CopyValue(original, map, true);
			GameObject src = original as GameObject ?? ((Component)original).go, root = CloneTree(src, map);
			root._name += "(Clone)";
			foreach (var kv in map.ToArray()) if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
			if (parent != null) root.transform.SetParent(parent, false);
			else { root.transform.localPosition = src.transform.position; root.transform.localRotation = src.transform.rotation; }
			foreach (object o in map.Values) if (o is GameObject g) g.prefab = false;
			EngineLoop.Wake(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map) {
			var g = new GameObject(src._name) { prefab = true, activeSelfRaw = src.activeSelf, tag = src.tag, layer = src.layer };
			if (src.transform is RectTransform) g.AddComponent<RectTransform>();
			g.transform.CopyLocal(src.transform);
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.comps) if (!(c is Transform)) g.Attach((Component)(map[c] = Activator.CreateInstance(c.GetType(), true)));
			foreach (Transform child in src.transform.children) {
				Transform t = CloneTree(child.go, map).transform;
				t._parent = g.transform;
				g.transform.children.Add(t);
			}
			return g;
		}

		static readonly Assembly stubs = typeof(Object).Assembly, core = typeof(object).Assembly;
		static readonly Type[] bases = { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

		// Stand-in types keep all their state; the game's types keep what Unity serializes.
		static void CopyFields(object src, object dst, Dictionary<object, object> map) {
			for (Type t = src.GetType(); !bases.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && (t.Assembly == stubs || Serialized(f)))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, false));
			if (src is Behaviour b) ((Behaviour)dst).enabledRaw = b.enabledRaw;
		}

		static bool Serialized(FieldInfo f) => (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType);
		static bool Serializable(Type t) {
			if (t.IsArray) return Serializable(t.GetElementType());
			// Lists and arrays are accepted at any depth here, so nested containers get copied,
			// while Unity does not serialize a list or array of lists or arrays.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Assembly == stubs || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != core;
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool asset) {
			switch (v) {
				case null: return null;
				case Object o when !asset: return map.TryGetValue(o, out object n) ? n : o;
				case Array a:
					var r = (Array)a.Clone();
					for (int i = 0; i < r.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, false), i);
					return r;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) nl.Add(CopyValue(x, map, false));
					return nl;
			}
			Type t = v.GetType();
			if (t.Namespace == "UnityEngine.Events" || t.BaseType?.Namespace == "UnityEngine.Events") return Activator.CreateInstance(t, true); // listeners added at run time are not serialized
			if (!asset && (!t.IsClass || t.Assembly == stubs || t.Assembly == core || !t.IsDefined(typeof(SerializableAttribute), false))) return v;
			object copy = Activator.CreateInstance(t, true);
			CopyFields(v, copy, map);
			if (asset) ((Object)copy)._name = ((Object)v)._name + "(Clone)";
			return copy;
		}
	}
}
