// Stand-in for UnityEngine.Transform (the Unity engine is the host and is not here).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		internal Transform() { }

		public bool hasChanged { get; set; } = true;
		void Changed() { hasChanged = true; children.ForEach(c => c.Changed()); }

		public Vector3 localPosition { get => lp; set { lp = value; Changed(); } }
		public Quaternion localRotation { get => lr; set { lr = value; Changed(); } }
		public Vector3 localScale { get => ls; set { ls = value; Changed(); } }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 position {
			get => _parent == null ? lp : _parent.TransformPoint(lp);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => _parent == null ? lr : _parent.rotation * lr;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => _parent == null ? ls : Vector3.Scale(_parent.lossyScale, ls);
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 TransformPoint(Vector3 p) {
			Vector3 v = lp + lr * Vector3.Scale(ls, p);
			return _parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p) =>
			Div(Quaternion.Inverse(lr) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - lp), ls);
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);

		public Transform parent { get => _parent; set => SetParent(value, true); }
		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;

		public void SetParent(Transform p, bool worldPositionStays = true) {
			bool was = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			_parent?.children.Remove(this);
			(_parent = p)?.children.Add(this);
			if (worldPositionStays) {
				position = wp;
				rotation = wr;
				localScale = p == null ? ws : Div(ws, p.lossyScale);
			} else Changed();
			if (!was && go.activeInHierarchy) EngineLoop.Wake(go);
			else if (was && !go.activeInHierarchy) EngineLoop.Sleep(go);
		}

		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
			return t;
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		internal virtual void CopyLocal(Transform src) { lp = src.lp; lr = src.lr; ls = src.ls; }
	}
}
