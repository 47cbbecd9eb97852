// Stand-in for Unity's MonoBehaviour and coroutines: messages (Awake, Start, Update, ...) found by name
// through reflection, print, StartCoroutine/StopCoroutine and the yield instructions the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;
		static readonly Dictionary<(Type, string), (MethodInfo, int)> messages = new Dictionary<(Type, string), (MethodInfo, int)>();

		public static void print(object message) { Debug.Log(message); }

		// Calls the method of that name (public or private, here or in a base script) if there is one.
		internal object Call(string method, object arg = null) {
			if (!messages.TryGetValue((GetType(), method), out var m)) {
				MethodInfo mi = null;
				for (var t = GetType(); mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				messages[(GetType(), method)] = m = (mi, mi == null ? 0 : mi.GetParameters().Length);
			}
			return m.Item1?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.Item2 == 1 ? new[] { arg } : null, null);
		}

		// A message that returns IEnumerator (for instance Start) runs as a coroutine, as in Unity.
		// As in Unity, an exception thrown by a script is logged and the next script goes on.
		internal void Send(string method, object arg = null) {
			try {
				if (Call(method, arg) is IEnumerator e) StartCoroutine(e);
			} catch (Exception x) {
				Debug.Log(x.GetType().Name + ": " + x.Message);
			}
		}

		/// <summary>Runs the routine to its first yield at once; null when the object is inactive.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

		/// <summary>Starts the (possibly private) method of that name; StopCoroutine(name) stops it.</summary>
		public Coroutine StartCoroutine(string methodName) => Run((IEnumerator)Call(methodName), methodName);

		public void StopCoroutine(string methodName) {
			foreach (var c in StandIn.routines) if (c.owner == this && c.name == methodName) c.done = true;
		}

		Coroutine Run(IEnumerator routine, string name) {
			if (!go.activeInHierarchy) return null;
			var c = new Coroutine { owner = this, routine = routine, name = name };
			StandIn.routines.Add(c);
			c.Step();
			return c;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done, fixedWait;
		internal int frame;
		internal double until;

		internal bool Alive => !done && !owner.destroyed && owner.go.activeInHierarchy;

		internal void Step() {
			bool more = false;
			try {
				more = routine.MoveNext();
			} catch (Exception x) {
				Debug.Log(x.GetType().Name + ": " + x.Message);
			} finally {
				if (!more) done = true;
			}
			if (!more) return;
			var y = routine.Current;
			fixedWait = y is WaitForFixedUpdate;
			until = y is WaitForSeconds w ? Time.now + w.seconds : 0;
			frame = StandIn.frameCount;
		}
	}

	/// <summary>Resumes once that many seconds of scaled time have passed.</summary>
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Resumes after the next fixed step.</summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }
}
