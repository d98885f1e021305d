// Stand-in for UnityEngine.Material (the Unity engine is the host and is not here): keeps its properties.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		public Shader shader;

		public Material(Shader shader) {
			this.shader = shader;
			name = shader != null ? shader.name : "";
			_colors["_Color"] = Color.white;
		}

		public Material(Material source) {
			shader = source.shader;
			name = source.name;
			_floats = new Dictionary<string, float>(source._floats);
			_colors = new Dictionary<string, Color>(source._colors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetFloat(string name, float value) { _floats[name] = value; }
		public float GetFloat(string name) { float v; _floats.TryGetValue(name, out v); return v; }
		public void SetColor(string name, Color value) { _colors[name] = value; }
		public Color GetColor(string name) { Color c; _colors.TryGetValue(name, out c); return c; }
	}
}
