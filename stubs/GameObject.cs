// Stand-in for Unity's GameObject, Component and Behaviour: objects of the scene tree, their components,
// lookup by name and tag, activation (running Awake and OnEnable as Unity does), SendMessage, and
// MissingReferenceException for a destroyed component's GetComponent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class GameObject : Object {
		[NonSerialized] internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, kept, prefab;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject(string name) {
			this.name = name;
			comps.Add(new Transform { go = this });
			StandIn.all.Add(this);
		}

		/// <summary>Adds the given components; typeof(RectTransform) makes the object's Transform a RectTransform.</summary>
		public GameObject(string name, params Type[] components) : this(name) {
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform => (Transform)comps[0];
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.p is null || transform.p.go.activeInHierarchy);
		internal bool IsPrefab => transform.root.go.prefab;
		internal bool live => !destroyed && activeInHierarchy && !IsPrefab;

		public void SetActive(bool value) {
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) StandIn.ActiveChanged(this);
		}

		/// <summary>First active object of the scene with that name.</summary>
		public static GameObject Find(string name) => StandIn.all.FirstOrDefault(g => g.name == name && g.live);
		public static GameObject FindGameObjectWithTag(string tag) => StandIn.all.FirstOrDefault(g => g.tag == tag && g.live);

		public T GetComponent<T>() {
			foreach (var c in comps) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

		/// <summary>This object first, then its children depth first; active objects only.</summary>
		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) return default(T);
			var c = GetComponent<T>();
			if (c != null) return c;
			foreach (var k in transform.kids) {
				c = k.go.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType) {
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (!comps.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
			var c = Add(componentType);
			if (c is MonoBehaviour b && !StandIn.building && live) StandIn.Wake(b);
			return c;
		}

		// Adds without running any message; a RectTransform replaces the Transform, keeping its place and values.
		internal Component Add(Type t) {
			if (typeof(Transform).IsAssignableFrom(t)) {
				var old = transform;
				if (t.IsInstanceOfType(old)) return old;
				var rt = new RectTransform { go = this, lp = old.lp, lr = old.lr, ls = old.ls, p = old.p, kids = old.kids };
				foreach (var k in rt.kids) k.p = rt;
				if (old.p is not null) old.p.kids[old.p.kids.IndexOf(old)] = rt;
				comps[0] = rt;
				old.destroyed = true;
				return rt;
			}
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			return c;
		}

		/// <summary>Calls the method (public or private) on every MonoBehaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var b in comps.OfType<MonoBehaviour>().ToArray()) if (!b.destroyed) b.Send(methodName, value);
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => destroyed ? throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.") : go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
	}

	public class MissingReferenceException : Exception {
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Behaviour : Component {
		bool on = true;

		/// <summary>Turning a script on while its object is active calls its OnEnable.</summary>
		public bool enabled {
			get => on;
			set {
				if (on == value) return;
				on = value;
				if (value && this is MonoBehaviour b && b.awoken && go.live) b.Send("OnEnable");
			}
		}
	}
}
