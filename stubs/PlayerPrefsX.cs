// Replacement for PlayerPrefsX: int arrays and colours saved as text in PlayerPrefs.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX {

	public static void SetIntArray (string key, int[] values) {
		PlayerPrefs.SetString (key, string.Join (",", values));
	}

	/// <summary>
	/// The saved array, or an empty one.
	/// </summary>
	public static int[] GetIntArray (string key) {
		string saved = PlayerPrefs.GetString (key);
		return saved == "" ? new int[0] : Array.ConvertAll (saved.Split (','), int.Parse);
	}

	/// <summary>
	/// The saved array, or size copies of defaultValue.
	/// </summary>
	public static int[] GetIntArray (string key, int defaultValue, int size) {
		if (PlayerPrefs.HasKey (key)) {
			return GetIntArray (key);
		}
		int[] values = new int[size];
		for (int i = 0; i < size; i++) {
			values [i] = defaultValue;
		}
		return values;
	}

	public static void SetColor (string key, Color color) {
		PlayerPrefs.SetString (key, string.Join (",", Array.ConvertAll (new float[] { color.r, color.g, color.b, color.a }, f => f.ToString (CultureInfo.InvariantCulture))));
	}

	/// <summary>
	/// The saved colour, or black.
	/// </summary>
	public static Color GetColor (string key) {
		if (!PlayerPrefs.HasKey (key)) {
			return Color.black;
		}
		float[] c = Array.ConvertAll (PlayerPrefs.GetString (key).Split (','), s => float.Parse (s, CultureInfo.InvariantCulture));
		return new Color (c [0], c [1], c [2], c [3]);
	}
}
