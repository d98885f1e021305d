// Stand-in for UnityEngine.Events.UnityAction delegates (the Unity engine is the host and is not here).
namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
}
