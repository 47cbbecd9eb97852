using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host's commands and reads the scenes as the player sees them.
/// </summary>
public abstract class Play {

	/// <summary>
	/// Starts afresh in the scene, runs the commands and returns what was printed.
	/// </summary>
	protected static string Start (string scene, params string[] commands) {
		return Capture (() => Host.Start (scene)) + Do (commands);
	}

	/// <summary>
	/// Saves one value, then loads the scene and runs its first frame.
	/// </summary>
	protected static void Saved (string key, int value, string scene) {
		PlayerPrefs.SetInt (key, value);
		Do ("load " + scene, "wait 0.02");
	}

	protected static string Do (params string[] commands) {
		return Capture (() => {
			foreach (string command in commands) {
				Host.Run (command);
			}
		});
	}

	static string Capture (Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>
	/// The countdown shows each text in turn, half a second apart.
	/// </summary>
	protected static void CountsDown (params string[] texts) {
		foreach (string text in texts) {
			Assert.Equal (text, Label ("Canvas/Countdown"));
			Do ("wait 0.5");
		}
	}

	protected static GameObject Find (string path) {
		return StandIn.Find (path);
	}

	protected static T Get<T> (string path) {
		return Find (path).GetComponent<T> ();
	}

	protected static string Label (string path) {
		return Get<Text> (path).text;
	}

	protected static bool Active (string path) {
		return Find (path).activeInHierarchy;
	}
}
