// Stand-in for Unity's player loop and scene loading (driven by the host through StandIn, which is the
// stand-in's own), plus Time, Application and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// The stand-in's own door for the host program and tests: none of these members exist in Unity.
	/// Scenes are registered as builders, loaded by name or index, and run one frame of 1/60 s at a time.
	/// </summary>
	public static class StandIn {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static bool building, inFrame;
		internal static int frameCount;
		static double fixedTime;
		const double Eps = 1e-5;

		/// <summary>Adds a scene; the order of registration gives its index.</summary>
		public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

		/// <summary>
		/// Loads a scene now: destroys every root not kept by DontDestroyOnLoad (prefabs stay), runs the
		/// builder (no Awake while it runs), then Awake and OnEnable on the new active components.
		/// </summary>
		public static void LoadScene(string nameOrIndex) {
			int i = int.TryParse(nameOrIndex, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : scenes.FindIndex(s => s.name == nameOrIndex);
			if (i < 0 || i >= scenes.Count) throw new ArgumentException("No scene " + nameOrIndex);
			foreach (var g in Roots) if (!g.kept) Object.Kill(g);
			Time.levelStart = Time.now;
			Application.loadedLevel = i;
			Application.loadedLevelName = scenes[i].name;
			int start = all.Count;
			building = true;
			try {
				scenes[i].build();
			} finally {
				building = false;
			}
			WakeNew(start);
		}

		/// <summary>
		/// One frame of 1/60 s: pending Starts, fixed steps of 0.02 s of scaled time (FixedUpdate, Rigidbody
		/// motion, WaitForFixedUpdate), Update, coroutines, LateUpdate, renderer visibility messages,
		/// due Destroys, then a level load asked for by Application.LoadLevel.
		/// </summary>
		public static void Frame() {
			inFrame = true;
			try {
				frameCount++;
				double dt = Time.timeScale / 60.0;
				Time.dt = (float)dt;
				Time.now += dt;
				foreach (var b in Behaviours()) if (Runs(b)) Begin(b);
				while (fixedTime + 0.02 <= Time.now + Eps) {
					fixedTime += 0.02;
					FixedStep();
				}
				Phase("Update");
				foreach (var c in routines.ToArray())
					if (!c.Alive) c.done = true;
					else if (!c.fixedWait && c.frame < frameCount && Time.now + Eps >= c.until) c.Step();
				routines.RemoveAll(c => c.done);
				Phase("LateUpdate");
				var cams = Camera.Live();
				foreach (var g in all.ToArray())
					foreach (var r in g.comps.OfType<Renderer>().ToArray()) {
						if (!g.live) break;
						bool v = r.Seen(cams);
						if (v == r.seen) continue;
						r.seen = v;
						g.SendMessage(v ? "OnBecameVisible" : "OnBecameInvisible");
					}
				var due = doomed.Where(d => d.at <= Time.now + Eps).ToArray();
				doomed.RemoveAll(d => d.at <= Time.now + Eps);
				foreach (var d in due) Object.Kill(d.obj);
				var load = Application.pending;
				Application.pending = null;
				if (load != null) LoadScene(load);
			} finally {
				inFrame = Time.inFixed = false;
			}
		}

		static void FixedStep() {
			Time.inFixed = true;
			Phase("FixedUpdate");
			foreach (var g in all) if (g.live) foreach (var r in g.comps.OfType<Rigidbody>()) r.transform.position += r.velocity * 0.02f;
			foreach (var c in routines.ToArray()) if (c.fixedWait && c.Alive) c.Step();
			Time.inFixed = false;
		}

		static MonoBehaviour[] Behaviours() => all.Where(g => g.live).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToArray();
		static bool Runs(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.go.live;

		static void Begin(MonoBehaviour b) {
			if (b.started) return;
			b.started = true;
			b.Send("Start");
		}

		static void Phase(string message) {
			foreach (var b in Behaviours())
				if (Runs(b)) {
					Begin(b);
					if (Runs(b)) b.Send(message);
				}
		}

		internal static void Wake(MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				b.Send("Awake");
			}
			if (b.enabled && !b.destroyed && b.go.live) b.Send("OnEnable");
		}

		// Awake and OnEnable for the not yet awoken scripts of the active objects made since index start.
		internal static void WakeNew(int start) {
			foreach (var g in all.Skip(start).ToArray())
				foreach (var b in g.comps.OfType<MonoBehaviour>().ToArray())
					if (g.live && !b.awoken && !b.destroyed) Wake(b);
		}

		internal static void ActiveChanged(GameObject g) {
			if (!g.activeInHierarchy) {
				foreach (var c in routines) if (!c.owner.go.activeInHierarchy) c.done = true;
			} else if (!building) Activate(g);
		}

		static void Activate(GameObject g) {
			if (!g.live) return;
			foreach (var b in g.comps.OfType<MonoBehaviour>().ToArray()) if (!b.destroyed) Wake(b);
			foreach (var k in g.transform.kids.ToArray()) Activate(k.go);
		}

		/// <summary>
		/// Takes a just-built object (call it inside a scene builder) out of the scene: it gets no messages,
		/// is not found, survives loads, and Instantiate copies it into the scene.
		/// </summary>
		public static void MakePrefab(GameObject go) {
			go.transform.p?.kids.Remove(go.transform);
			go.transform.p = null;
			go.prefab = true;
		}

		/// <summary>Root objects of the loaded scene and the kept ones, inactive included, in creation order.</summary>
		public static GameObject[] Roots => all.Where(g => g.transform.p is null && !g.prefab).ToArray();

		/// <summary>Object by its path from its root ("Canvas/Menu/Next"), inactive included; null if none.</summary>
		public static GameObject Find(string path) {
			int i = path.IndexOf('/');
			foreach (var r in Roots)
				if (r.name == (i < 0 ? path : path.Substring(0, i))) {
					var t = i < 0 ? r.transform : r.transform.Find(path.Substring(i + 1));
					if (t != null) return t.gameObject;
				}
			return null;
		}

		/// <summary>For tests: destroys everything (kept objects and prefabs too) and clears all the engine's state.</summary>
		public static void Reset() {
			foreach (var g in all.ToArray()) Object.Kill(g, true);
			all.Clear();
			scenes.Clear();
			routines.Clear();
			doomed.Clear();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			AudioListener.pause = false;
			Random.InitState(0);
			Time.now = Time.levelStart = fixedTime = 0;
			Time.dt = 0;
			Time.timeScale = 1;
			frameCount = 0;
			building = inFrame = false;
			Application.pending = null;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Application.targetFrameRate = -1;
		}
	}

	public static class Time {
		internal static double now, levelStart;
		internal static float dt;
		internal static bool inFixed;

		/// <summary>1/60 s times timeScale; fixedDeltaTime inside FixedUpdate and after WaitForFixedUpdate.</summary>
		public static float deltaTime => inFixed ? fixedDeltaTime : dt;
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale { get; set; } = 1;
		public static float time => (float)now;
		public static float timeSinceLevelLoad => (float)(now - levelStart);
	}

	public static class Application {
		internal static string pending;

		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Loads at the end of the current frame (of the next one when called between frames).</summary>
		public static void LoadLevel(string name) { pending = name; }
		public static void LoadLevel(int index) { pending = index.ToString(CultureInfo.InvariantCulture); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Console.WriteLine("Quit"); }
	}
}

// The scripts only import this namespace.
namespace UnityEngine.SceneManagement {
	public static class SceneManager { }
}
