// Stand-in for UnityEngine.Renderer (the Unity engine is the host and is not here): keeps materials and sorting, draws nothing.
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		Material[] _materials = new Material[0];
		readonly List<Material> _instances = new List<Material>();

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }

		public Material sharedMaterial {
			get { return _materials.Length > 0 ? _materials[0] : null; }
			set { if (_materials.Length == 0) _materials = new Material[1]; _materials[0] = value; }
		}

		public Material material {
			get { Material m = sharedMaterial; return m == null ? null : _materials[0] = Own(m); }
			set { sharedMaterial = value; }
		}

		public Material[] materials {
			get { for (int i = 0; i < _materials.Length; i++) if (_materials[i] != null) _materials[i] = Own(_materials[i]); return (Material[])_materials.Clone(); }
			set { _materials = (Material[])value.Clone(); }
		}

		Material Own(Material m) {
			if (_instances.Contains(m)) return m;
			Material copy = new Material(m);
			copy.name = m.name + " (Instance)";
			_instances.Add(copy);
			return copy;
		}
	}
}
