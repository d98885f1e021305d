// Stand-in for UnityEngine.UI.Slider (the Unity engine is the host and is not here).
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Slider : Selectable {
		public class SliderEvent : UnityEvent<float> { }

		readonly SliderEvent _onValueChanged = new SliderEvent();
		float _value;
		public float minValue = 0f;
		public float maxValue = 1f;

		public SliderEvent onValueChanged { get { return _onValueChanged; } }

		public float value {
			get { return _value; }
			set {
				float v = value < minValue ? minValue : value > maxValue ? maxValue : value;
				if (v == _value) return;
				_value = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}
