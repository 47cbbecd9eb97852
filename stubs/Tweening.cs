// Replacement for DOTween (DG.Tweening): the shortcut tweens the scripts call. A tween moves its
// value linearly over its duration in scaled time, then runs OnComplete. Tweens advance from a
// component of this replacement's own, created on first use and kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {

	public delegate void TweenCallback ();

	public class Tween {
		float duration, delay, elapsed;
		Func<Action<float>> setup;
		Action<float> apply;
		TweenCallback onComplete;

		// setup runs when the tween starts, after its delay, and returns what to do at each point
		// from 0 to 1.
		internal Tween (float duration, Func<Action<float>> setup) {
			this.duration = duration;
			this.setup = setup;
			DOTweenComponent.Add (this);
		}

		public Tween OnComplete (TweenCallback action) {
			onComplete = action;
			return this;
		}

		public Tween SetDelay (float delay) {
			this.delay = delay;
			return this;
		}

		internal bool Step (float deltaTime) {
			if (delay > 0) {
				delay -= deltaTime;
				if (delay > 0) {
					return false;
				}
				deltaTime = -delay;
			}
			if (apply == null) {
				apply = setup ();
			}
			elapsed += deltaTime;
			apply (duration > 0 ? Mathf.Clamp01 (elapsed / duration) : 1f);
			if (elapsed < duration) {
				return false;
			}
			if (onComplete != null) {
				onComplete ();
			}
			return true;
		}
	}

	public class DOTweenComponent : MonoBehaviour {
		static DOTweenComponent instance;
		readonly List<Tween> tweens = new List<Tween> ();

		internal static void Add (Tween tween) {
			if (instance == null) {
				GameObject go = new GameObject ("[DOTween]");
				DontDestroyOnLoad (go);
				instance = go.AddComponent<DOTweenComponent> ();
			}
			instance.tweens.Add (tween);
		}

		void Update () {
			foreach (Tween tween in tweens.ToArray ()) {
				if (tween.Step (Time.deltaTime)) {
					tweens.Remove (tween);
				}
			}
		}
	}

	public static class ShortcutExtensions {

		public static Tween DOMove (this Transform target, Vector3 endValue, float duration) {
			return new Tween (duration, () => {
				Vector3 from = target.position;
				return t => target.position = Vector3.Lerp (from, endValue, t);
			});
		}

		/// <summary>
		/// Turns each angle the short way round to endValue.
		/// </summary>
		public static Tween DORotate (this Transform target, Vector3 endValue, float duration) {
			return new Tween (duration, () => {
				Vector3 from = target.eulerAngles;
				Vector3 turn = new Vector3 (Shortest (endValue.x - from.x), Shortest (endValue.y - from.y), Shortest (endValue.z - from.z));
				return t => target.rotation = t < 1f ? Quaternion.Euler (from + turn * t) : Quaternion.Euler (endValue);
			});
		}

		static float Shortest (float angle) {
			angle %= 360f;
			return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
		}

		/// <summary>
		/// Moves at an even speed from the current position through each point of path.
		/// </summary>
		public static Tween DOPath (this Transform target, Vector3[] path, float duration) {
			return new Tween (duration, () => {
				List<Vector3> points = new List<Vector3> (path);
				points.Insert (0, target.position);
				float length = 0f;
				for (int i = 1; i < points.Count; i++) {
					length += Vector3.Distance (points [i - 1], points [i]);
				}
				return t => {
					float left = t * length;
					for (int i = 1; i < points.Count; i++) {
						float part = Vector3.Distance (points [i - 1], points [i]);
						if (left <= part && part > 0f) {
							target.position = Vector3.Lerp (points [i - 1], points [i], left / part);
							return;
						}
						left -= part;
					}
					target.position = points [points.Count - 1];
				};
			});
		}

		/// <summary>
		/// Fades a Text or an Image.
		/// </summary>
		public static Tween DOFade (this Graphic target, float endValue, float duration) {
			return new Tween (duration, () => {
				float from = target.color.a;
				return t => {
					Color color = target.color;
					color.a = Mathf.Lerp (from, endValue, t);
					target.color = color;
				};
			});
		}

		public static Tween DOAnchorPosX (this RectTransform target, float endValue, float duration) {
			return new Tween (duration, () => {
				float from = target.anchoredPosition.x;
				return t => target.anchoredPosition = new Vector2 (Mathf.Lerp (from, endValue, t), target.anchoredPosition.y);
			});
		}
	}
}
