// Stand-in for Unity's AudioSource and AudioListener (state only, no sound) and the legacy Animation
// component (a play request is printed).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public class AudioSource : Behaviour {
		public float volume = 1, pitch = 1;
		public bool ignoreListenerPause;
		[NonSerialized] bool playing;

		public bool isPlaying => playing;
		public void Play() { playing = true; }
		public void Pause() { playing = false; }
	}

	public static class AudioListener {
		public static bool pause { get; set; }
	}

	public class Animation : Behaviour {
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The clip's state, made on first use.</summary>
		public AnimationState this[string name] {
			get {
				if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		/// <summary>Prints "Animation OBJECT: CLIP at speed SPEED".</summary>
		public bool Play(string animation) {
			Console.WriteLine("Animation " + name + ": " + animation + " at speed " + this[animation].speed.ToString(CultureInfo.InvariantCulture));
			return true;
		}
	}

	public class AnimationState {
		public float speed = 1;
	}
}
