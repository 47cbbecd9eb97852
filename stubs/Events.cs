// Stand-in for Unity's UnityEvent and UnityAction: listeners added at run time, plus (as the stand-in's
// own AddPersistentListener) the ones a scene wires, which RemoveAllListeners keeps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase {
		internal readonly List<Delegate> persistent = new List<Delegate>(), calls = new List<Delegate>();

		/// <summary>Removes the listeners added at run time; the scene's persistent ones stay.</summary>
		public void RemoveAllListeners() { calls.Clear(); }

		// Persistent listeners first, then the run-time ones, as they were when Invoke began.
		internal Delegate[] Listeners() => persistent.Concat(calls).ToArray();

		// A copy for Instantiate: the persistent listeners only.
		internal UnityEventBase Clone() {
			var e = (UnityEventBase)Activator.CreateInstance(GetType());
			e.persistent.AddRange(persistent);
			return e;
		}
	}

	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) { calls.Add(call); }

		/// <summary>Stand-in only (not Unity's): a listener wired in the scene, kept by RemoveAllListeners.</summary>
		public void AddPersistentListener(UnityAction call) { persistent.Add(call); }

		public void Invoke() {
			foreach (UnityAction a in Listeners()) a();
		}
	}

	public class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }

		/// <summary>Stand-in only (not Unity's): a listener wired in the scene, kept by RemoveAllListeners.</summary>
		public void AddPersistentListener(UnityAction<T0> call) { persistent.Add(call); }

		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> a in Listeners()) a(arg0);
		}
	}
}
