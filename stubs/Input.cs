// Stand-in for Unity's Input (tilt, axes and keys, set by the host), KeyCode and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public enum KeyCode {
		None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static KeyCode held;
		static int downFrame;

		/// <summary>The device's tilt. The setter is the stand-in's own: the host tilts the device with it.</summary>
		public static Vector3 acceleration { get; set; }

		/// <summary>The value the host gave with SetAxis; 0 for an axis never set.</summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
		public static bool GetKey(KeyCode key) => key != KeyCode.None && key == held;

		/// <summary>True only in the first frame after the host set the key.</summary>
		public static bool GetKeyDown(KeyCode key) => GetKey(key) && StandIn.frameCount == downFrame;

		/// <summary>Stand-in only (not Unity's): sets the value GetAxis returns.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		/// <summary>Stand-in only (not Unity's): holds one key down until another is set; KeyCode.None releases it.</summary>
		public static void SetKey(KeyCode key) { held = key; downFrame = StandIn.frameCount + 1; }

		internal static void Reset() {
			axes.Clear();
			held = KeyCode.None;
			acceleration = Vector3.zero;
		}
	}

	public static class Debug {
		/// <summary>Writes the message on a line of standard output (numbers in invariant culture).</summary>
		public static void Log(object message) {
			Console.WriteLine(message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message?.ToString() ?? "Null");
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
