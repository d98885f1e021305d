// Stand-in for UnityEngine.MonoBehaviour (the Unity engine is the host and is not here).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		class Pending { public MonoBehaviour mb; public string name; public double at; public float rate; }
		static readonly List<Pending> invokes = new List<Pending>();

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			invokes.Add(new Pending { mb = this, name = methodName, at = Time.now + time, rate = repeatRate });
		public void CancelInvoke(string methodName = null) => invokes.RemoveAll(p => Mine(p, methodName));
		bool Mine(Pending p, string methodName) => ReferenceEquals(p.mb, this) && (methodName == null || p.name == methodName);

		internal static void RunInvokes() {
			foreach (Pending p in invokes.Where(p => p.at <= Time.now + 1e-6).OrderBy(p => p.at).ToList()) {
				if (!invokes.Contains(p)) continue;
				if (p.rate < 0f || p.mb.destroyed) invokes.Remove(p);
				else p.at += p.rate;
				if (!p.mb.destroyed && !EngineLoop.Call(p.mb, p.name)) Debug.LogError("Trying to Invoke method: " + p.mb.GetType().Name + "." + p.name + " couldn't be called.");
			}
		}
		internal static void ClearInvokes() => invokes.Clear();

		public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
		public Coroutine StartCoroutine(string methodName) => Begin((IEnumerator)EngineLoop.Find(GetType(), methodName, false).Invoke(this, null), methodName);
		Coroutine Begin(IEnumerator routine, string method) {
			if (go.activeInHierarchy) return new Coroutine(this, routine, method);
			Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
			return null;
		}
		public void StopCoroutine(IEnumerator routine) => Coroutine.StopWhere(c => c.owner == this && c.root == routine);
		public void StopCoroutine(string methodName) => Coroutine.StopWhere(c => c.owner == this && c.method == methodName);
		public void StopCoroutine(Coroutine routine) => Coroutine.StopWhere(c => c.owner == this && c == routine);
		public void StopAllCoroutines() => Coroutine.StopWhere(c => c.owner == this);
	}
}
