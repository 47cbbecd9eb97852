// Stand-in for Unity's Object: names, Unity's "a destroyed object equals null", Instantiate (a deep copy
// of a hierarchy with references into it remapped), Destroy (with OnDestroy) and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		string objName;

		public virtual string name { get => objName; set => objName = value; }

		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// <summary>Destroys at the end of the frame, or after t seconds of scaled time; at once outside a frame.</summary>
		public static void Destroy(Object obj, float t) {
			if (Dead(obj)) return;
			if (t <= 0 && !StandIn.inFrame) Kill(obj);
			else StandIn.doomed.Add((obj, Time.now + t));
		}

		/// <summary>Keeps the root of the target's object across scene loads.</summary>
		public static void DontDestroyOnLoad(Object target) {
			var g = target as GameObject ?? ((Component)target).gameObject;
			g.transform.root.gameObject.kept = true;
		}

		/// <summary>Destroys at once; an object's awoken scripts get OnDestroy unless quiet (a test's reset).</summary>
		internal static void Kill(Object o, bool quiet = false) {
			if (o.destroyed || o is Transform) return;
			if (o is GameObject g) {
				g.transform.p?.kids.Remove(g.transform);
				Mark(g, quiet);
				StandIn.all.RemoveAll(x => x.destroyed);
			} else if (o is Component c) {
				c.go.comps.Remove(c);
				c.destroyed = true;
			} else o.destroyed = true;
		}

		static void Mark(GameObject g, bool quiet) {
			g.destroyed = true;
			foreach (var c in g.comps) {
				if (!quiet && c is MonoBehaviour b && b.awoken) b.Send("OnDestroy");
				c.destroyed = true;
			}
			foreach (var k in g.transform.kids) Mark(k.go, quiet);
		}

		// Copies the hierarchy of the original (or of its component's object), then every component's
		// fields; references to objects of the copied hierarchy are pointed at their copies.
		static Object Clone(Object original, Vector3? pos, Quaternion rot) {
			var map = new Dictionary<Object, Object>();
			int start = StandIn.all.Count;
			var copy = Copy(original as GameObject ?? ((Component)original).go, null, map);
			foreach (var pair in map) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			copy.name += "(Clone)";
			if (pos.HasValue) {
				copy.transform.position = pos.Value;
				copy.transform.rotation = rot;
			}
			if (!StandIn.building) StandIn.WakeNew(start);
			return map[original];
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map) {
			var c = new GameObject(g.name) { tag = g.tag, layer = g.layer, self = g.self };
			map[g] = c;
			foreach (var comp in g.comps) map[comp] = c.Add(comp.GetType());
			if (parent != null) {
				c.transform.p = parent;
				parent.kids.Add(c.transform);
			}
			foreach (var k in g.transform.kids) Copy(k.go, c.transform, map);
			return c;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			if (!fieldCache.TryGetValue(from.GetType(), out var fields)) {
				var list = new List<FieldInfo>();
				for (var t = from.GetType(); t != typeof(Object); t = t.BaseType)
					list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => (f.Attributes & FieldAttributes.NotSerialized) == 0));
				fieldCache[from.GetType()] = fields = list.ToArray();
			}
			foreach (var f in fields) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out var c) ? c : v;
			if (v is UnityEventBase e) return e.Clone();
			if (v is Array a) {
				var copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) copy.Add(Remap(x, map));
				return copy;
			}
			return v;
		}
	}

	/// <summary>AddComponent adds the required component first when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
