// Stand-in for Unity's Transform and RectTransform: local position, rotation and scale under a parent,
// world values composed through the parents, child order, path lookup and enumeration of children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Keeps each transform's local position, rotation and scale under an optional parent, and
	/// derives world values by composing them through the parents, with scale multiplied axis by
	/// axis.
	/// </summary>
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable {
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		[NonSerialized] internal Transform p;
		[NonSerialized] internal List<Transform> kids = new List<Transform>();

		public Transform parent { get => p; set => SetParent(value, true); }
		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays) {
			if (ReferenceEquals(p, parent)) return;
			Vector3 pos = position, scale = Scale;
			Quaternion rot = rotation;
			bool was = go.activeInHierarchy;
			p?.kids.Remove(this);
			p = parent;
			parent?.kids.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				ls = p is null ? scale : Div(scale, p.Scale);
			}
			if (was != go.activeInHierarchy) StandIn.ActiveChanged(go);
		}

		internal Vector3 Scale => p is null ? ls : Mul(p.Scale, ls);
		static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Vector3 localScale { get => ls; set => ls = value; }

		public Vector3 position {
			get => p is null ? lp : p.position + p.rotation * Mul(p.Scale, lp);
			set => lp = p is null ? value : Div(Quaternion.Inverse(p.rotation) * (value - p.position), p.Scale);
		}

		public Quaternion rotation {
			get => p is null ? lr : p.rotation * lr;
			set => lr = p is null ? value : Quaternion.Inverse(p.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>Rotates in local space: rotation = rotation * Euler(eulers).</summary>
		public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }
		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public Transform GetChild(int index) => kids[index];
		public int childCount => kids.Count;
		public Transform root => p is null ? this : p.root;

		/// <summary>Child by name, or by a path such as "Fb/YesBtn/Text"; inactive children included.</summary>
		public Transform Find(string name) {
			Transform t = this;
			foreach (var part in name.Split('/')) {
				t = t.kids.FirstOrDefault(k => k.name == part);
				if (t is null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) => Find(name);
		public int GetSiblingIndex() => p is null ? Array.IndexOf(StandIn.Roots, go) : p.kids.IndexOf(this);

		public void SetSiblingIndex(int index) {
			// In this stub a root object keeps its place because the call does nothing without a
			// parent, unlike Unity, which reorders root objects within their scene.
			if (p is null) return;
			p.kids.Remove(this);
			p.kids.Insert(Math.Min(index, p.kids.Count), this);
		}

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		/// <summary>Enumerates a snapshot of the children.</summary>
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
	}

	/// <summary>A centred rectangle: anchoredPosition is the local x and y, rect is sizeDelta round the centre.</summary>
	public sealed class RectTransform : Transform {
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
		public Vector2 anchoredPosition {
			get => new Vector2(lp.x, lp.y);
			set => lp = new Vector3(value.x, value.y, lp.z);
		}
	}
}
