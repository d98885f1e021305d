// Stand-in for UnityEngine.Coroutine, a running coroutine (the Unity engine is the host and is not here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class Coroutine : YieldInstruction {
		static readonly List<Coroutine> running = new List<Coroutine>();
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal readonly string method;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		bool done;
		double wakeAt;
		int frame;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method) {
			this.owner = owner;
			root = routine;
			this.method = method;
			stack.Push(routine);
			running.Add(this);
			Advance();
		}

		// Runs to the next yield: null waits a frame, WaitForSeconds game time, a Coroutine its end; an IEnumerator runs nested.
		void Advance() {
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek();
				bool more = top.MoveNext();
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				if (top.Current is IEnumerator e) { stack.Push(e); continue; }
				wakeAt = Time.now + (top.Current is WaitForSeconds w ? w.seconds : 0f);
				waitFor = top.Current as Coroutine;
				frame = Time.frameCount;
				return;
			}
			Stop();
		}

		void Stop() { done = true; running.Remove(this); }

		internal static void RunAll() {
			foreach (Coroutine c in running.ToList()) {
				if (c.owner.destroyed) c.Stop();
				else if (!c.done && c.frame < Time.frameCount && Time.now + 1e-6 >= c.wakeAt && (c.waitFor == null || c.waitFor.done)) c.Advance();
			}
		}

		internal static void StopWhere(Func<Coroutine, bool> match) { foreach (Coroutine c in running.Where(match).ToList()) c.Stop(); }
		internal static void Clear() => running.Clear();
	}
}
