// Stand-in for Unity's Renderer (materials, and visibility tested on a box round its object against the
// cameras' views), Material and Camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Renderer : Component {
		Material[] mats = new Material[0];
		[NonSerialized] internal bool seen;

		/// <summary>The stand-in's own (Unity takes the mesh's bounds): an axis-aligned box of this size centred on its object.</summary>
		public Vector3 size { get; set; } = Vector3.one;

		public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }

		public Material sharedMaterial {
			get => mats.Length > 0 ? mats[0] : null;
			set {
				if (mats.Length == 0) mats = new Material[1];
				mats[0] = value;
			}
		}

		/// <summary>
		/// True while its object is active and a corner, an edge's or a face's midpoint or the centre of its box is
		/// inside an active, enabled camera's view.
		/// </summary>
		public bool isVisible => Seen(Camera.Live());

		internal bool Seen(Camera[] cams) {
			if (!go.live) return false;
			var centre = transform.position;
			for (int x = -1; x <= 1; x++)
				for (int y = -1; y <= 1; y++)
					for (int z = -1; z <= 1; z++) {
						var point = centre + new Vector3(x * size.x, y * size.y, z * size.z) / 2;
						if (cams.Any(c => c.Sees(point))) return true;
					}
			return false;
		}
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(string name) { this.name = name; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;

		/// <summary>The stand-in's own, for the host: its name and each colour set on it.</summary>
		public override string ToString() => name + " {" + string.Join(", ", colors.Select(c => c.Key + " " + c.Value)) + "}";
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60, aspect = 16f / 9f, nearClipPlane = 0.3f, farClipPlane = 1000;
		public Color backgroundColor;

		/// <summary>The first active, enabled camera tagged "MainCamera"; null if none.</summary>
		public static Camera main => Live().FirstOrDefault(c => c.tag == "MainCamera");

		internal static Camera[] Live() => StandIn.all.Where(g => g.live).SelectMany(g => g.comps.OfType<Camera>()).Where(c => c.enabled).ToArray();

		internal bool Sees(Vector3 point) {
			var l = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			return l.z >= nearClipPlane && l.z <= farClipPlane && Math.Abs(l.y) <= l.z * tan && Math.Abs(l.x) <= l.z * tan * aspect;
		}
	}
}
