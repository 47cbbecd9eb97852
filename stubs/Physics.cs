// Stand-in for Unity's physics: Rigidbody (its velocity moves the object each fixed step), box Colliders
// round their object, Physics.Raycast against them, LayerMask, and the Collision data the host sends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class Rigidbody : Component {
		public Vector3 velocity { get; set; }
	}

	/// <summary>An axis-aligned box of the given size centred on its object's world position.</summary>
	public class Collider : Component {
		public Vector3 size { get; set; } = Vector3.one;
		public bool isTrigger { get; set; }
		public bool enabled { get; set; } = true;
	}

	/// <summary>Built by the host for OnCollisionEnter; the setters are the stand-in's own (Unity's are read-only).</summary>
	public class Collision {
		public GameObject gameObject { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get; set; }
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; }
	}

	/// <summary>The setters are the stand-in's own (Unity's are read-only).</summary>
	public struct ContactPoint {
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}

	public struct RaycastHit {
		public Transform transform { get; internal set; }
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public struct LayerMask {
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0 };
		static int next = 8;

		public int value { get; set; }

		/// <summary>"Default" is 0; each other name gets the next free layer from 8 on first use.</summary>
		public static int NameToLayer(string layerName) {
			if (!layers.TryGetValue(layerName, out var n)) layers[layerName] = n = next++;
			return n;
		}

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
	}

	public static class Physics {
		/// <summary>
		/// Nearest enabled collider on an active object whose layer is in the mask that the ray meets within
		/// maxDistance; colliders the ray starts inside are left out. hitInfo is default when none.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default;
			var dir = direction.normalized;
			float best = float.MaxValue;
			foreach (var g in StandIn.all) {
				if (!g.live || (layerMask & (1 << g.layer)) == 0) continue;
				foreach (var c in g.comps.OfType<Collider>()) {
					if (!c.enabled) continue;
					Vector3 lo = g.transform.position - c.size / 2, hi = lo + c.size;
					float near = float.NegativeInfinity, far = float.PositiveInfinity;
					for (int i = 0; i < 3; i++) {
						float o = At(origin, i), d = At(dir, i), a = At(lo, i), b = At(hi, i);
						if (Math.Abs(d) < 1e-9f) {
							if (o < a || o > b) far = float.NegativeInfinity;
							continue;
						}
						float t0 = (a - o) / d, t1 = (b - o) / d;
						near = Math.Max(near, Math.Min(t0, t1));
						far = Math.Min(far, Math.Max(t0, t1));
					}
					if (near > far || near < 0 || near > maxDistance || near >= best) continue;
					best = near;
					hitInfo = new RaycastHit { transform = g.transform, collider = c, point = origin + dir * near, distance = near };
				}
			}
			return hitInfo.collider != null;
		}

		static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
	}
}
