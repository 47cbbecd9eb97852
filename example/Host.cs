// The host's commands (see README): scenes, frames, the player's input and what can be looked at.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// The invariant culture keeps number parsing and printing on a dot decimal separator whatever
	/// the machine's locale, so "0.5" always reads as one half.
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	/// <summary>
	/// Starts afresh: no saved data, the six scenes registered, then the given scene loaded.
	/// </summary>
	public static void Start (string scene) {
		// Reset runs first so the load starts from the state Reset leaves, and the scenes are
		// registered before LoadScene is asked for one by name or index.
		StandIn.Reset ();
		Scenes.Register ();
		StandIn.LoadScene (scene);
	}

	/// <summary>
	/// Runs one command line; false once the player quits.
	/// </summary>
	public static bool Run (string line) {
		// Only text before the first '#' counts, so "wait 2 # settle" gives the words "wait" and
		// "2"; blank or comment-only lines give no words and leave the run going.
		string[] w = line.Split ('#') [0].Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return true;
		}
		// A missing argument (index out of range), a bad number or enum name, or an exception from
		// a script is printed at the catch below and Run still returns true, so a bad line does
		// not end the session.
		try {
			switch (w [0]) {
			case "quit":
				return false;
			case "load":
				StandIn.LoadScene (w [1]);
				break;
			case "wait":
				// Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames, "wait
				// 0.01" rounds 0.6 up to 1, and zero or negative seconds run none.
				for (int i = (int)Math.Round (float.Parse (w [1], inv) * 60); i > 0; i--) {
					StandIn.Frame ();
				}
				break;
			case "seed":
				UnityEngine.Random.InitState (int.Parse (w [1]));
				break;
			case "click":
				Click (Find (w [1]));
				break;
			case "call":
				Call (Find (w [1]), w [2], w.Length > 3 ? w [3] : null);
				break;
			case "press":
				// Every pointer-down handler on the object gets a fresh, empty event, for example
				// GasScript, which stays touched until a matching "release".
				foreach (IPointerDownHandler h in Find (w [1]).GetComponents<IPointerDownHandler> ()) {
					h.OnPointerDown (new PointerEventData ());
				}
				break;
			case "release":
				foreach (IPointerUpHandler h in Find (w [1]).GetComponents<IPointerUpHandler> ()) {
					h.OnPointerUp (new PointerEventData ());
				}
				break;
			case "tilt":
				// Only x is set, so a tilt is sideways acceleration with y and z at zero.
				Input.acceleration = new Vector3 (float.Parse (w [1], inv), 0f, 0f);
				break;
			case "key":
				// The key name is matched ignoring case, so "key space" gives KeyCode.Space.
				Input.SetKey ((KeyCode)Enum.Parse (typeof (KeyCode), w [1], true));
				break;
			case "axis":
				// Every word between the command and the last one is joined with single spaces
				// into the axis name: "axis Mouse X 0.5" sets "Mouse X" to 0.5.
				Input.SetAxis (string.Join (" ", w.Skip (1).Take (w.Length - 2)), float.Parse (w [w.Length - 1], inv));
				break;
			case "collide":
				// Both objects get their own OnCollisionEnter, each seeing the other as the
				// collision, with the same speed.
				Collide (Find (w [1]), Find (w [2]), float.Parse (w [3], inv));
				Collide (Find (w [2]), Find (w [1]), float.Parse (w [3], inv));
				break;
			case "trigger":
				Find (w [1]).SendMessage ("OnTriggerEnter", Find (w [2]).GetComponent<Collider> ());
				Find (w [2]).SendMessage ("OnTriggerEnter", Find (w [1]).GetComponent<Collider> ());
				break;
			case "show":
				if (w.Length > 1) {
					Show (Find (w [1]));
				} else {
					foreach (GameObject root in StandIn.Roots) {
						ShowTexts (root.transform, root.name);
					}
				}
				break;
			case "prefs":
				foreach (var pref in PlayerPrefs.Keys) {
					Console.WriteLine (pref.key + " = " + Format (pref.value));
				}
				break;
			default:
				Console.WriteLine ("unknown command: " + w [0]);
				break;
			}
		} catch (Exception e) {
			// MethodInfo.Invoke in Call wraps a script's exception in a TargetInvocationException,
			// so the inner message is the one the script threw.
			Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
		}
		return true;
	}

	/// <summary>
	/// Throwing instead of returning null turns a misspelt path into "error: no object ..." through
	/// Run's catch.
	/// </summary>
	static GameObject Find (string path) {
		GameObject go = StandIn.Find (path);
		if (go == null) {
			throw new ArgumentException ("no object " + path);
		}
		return go;
	}

	/// <summary>
	/// A tap on a Button or a Toggle, which answers only while active and interactable.
	/// </summary>
	static void Click (GameObject go) {
		Selectable s = go.GetComponent<Selectable> ();
		if (!go.activeInHierarchy || s == null || !s.IsInteractable ()) {
			Console.WriteLine (go.name + " can't be clicked now");
		}
		// Each click handler on the object, such as the Button or Toggle itself, gets an empty
		// PointerEventData.
		foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler> ()) {
			h.OnPointerClick (new PointerEventData ());
		}
	}

	/// <summary>
	/// Calls Component.Method on the object, as an EventTrigger or a listener set in a scene does.
	/// </summary>
	static void Call (GameObject go, string target, string arg) {
		// The target is "Component.Method"; "GameObject" as the first part calls on the object
		// itself, so "call Player GameObject.SetActive false" hides it.
		string[] parts = target.Split ('.');
		// First takes the first component whose short type name matches and throws when there is
		// none, which Run prints.
		object c = parts [0] == "GameObject" ? go : go.GetComponents<Component> ().First (x => x.GetType ().Name == parts [0]);
		// The overload is picked by parameter count: none without an argument, one with it.
		MethodInfo m = c.GetType ().GetMethods ().First (x => x.Name == parts [1] && x.GetParameters ().Length == (arg == null ? 0 : 1));
		// The text argument is converted to the parameter's type in the invariant culture, so
		// "false" becomes a bool and "1.5" a float.
		m.Invoke (c, arg == null ? null : new[] { Convert.ChangeType (arg, m.GetParameters () [0].ParameterType, inv) });
	}

	/// <summary>
	/// A contact at the middle of the two objects, sent to the first one.
	/// </summary>
	static void Collide (GameObject go, GameObject other, float speed) {
		Collision col = new Collision ();
		col.gameObject = other;
		col.collider = other.GetComponent<Collider> ();
		col.transform = other.transform;
		// The velocity points from other to go with length speed: go at (0,0,0), other at (0,0,4),
		// speed 10 give (0,0,-10), normal (0,0,-1) and contact point (0,0,2).
		col.relativeVelocity = (go.transform.position - other.transform.position).normalized * speed;
		col.contacts = new[] { new ContactPoint { point = (go.transform.position + other.transform.position) / 2, normal = (go.transform.position - other.transform.position).normalized } };
		go.SendMessage ("OnCollisionEnter", col);
	}

	static void ShowTexts (Transform t, string path) {
		// An inactive object hides its whole subtree from the listing.
		if (!t.gameObject.activeInHierarchy) {
			return;
		}
		Text text = t.GetComponent<Text> ();
		if (text != null) {
			Console.WriteLine (path + ": " + text.text);
		}
		foreach (Transform child in t) {
			// Paths read like "Canvas/EndPanel/Total", starting from the root's name.
			ShowTexts (child, path + "/" + child.name);
		}
	}

	static void Show (GameObject go) {
		Console.WriteLine (go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.position + ", euler angles " + go.transform.eulerAngles);
		foreach (Component c in go.GetComponents<Component> ()) {
			Type type = c.GetType ();
			// Unity's own Transform (and RectTransform, which is one) is left out, since position
			// and angles are already on the first line.
			if (type.Namespace == "UnityEngine" && (c is Transform)) {
				continue;
			}
			Console.WriteLine ("  " + type.Name);
			foreach (FieldInfo f in type.GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				Console.WriteLine ("    " + f.Name + " = " + Format (f.GetValue (c)));
			}
			foreach (PropertyInfo p in type.GetProperties (BindingFlags.Public | BindingFlags.Instance)) {
				// Indexers are skipped, as are properties declared on Component or Object, such as
				// name and tag.
				if (p.GetIndexParameters ().Length == 0 && p.DeclaringType != typeof (Component) && p.DeclaringType != typeof (UnityEngine.Object)) {
					Console.WriteLine ("    " + p.Name + " = " + Format (p.GetValue (c)));
				}
			}
		}
	}

	static string Format (object value) {
		if (value is UnityEngine.Object o) {
			// Unity's == makes a destroyed object print "null"; a Material prints through
			// ToString, any other object by its name.
			return o == null ? "null" : o is Material ? o.ToString () : o.name;
		}
		// Strings are IEnumerable too, so they are excluded; other collections recurse, e.g. an
		// int array {0, 1} prints "[0, 1]".
		if (value is System.Collections.IEnumerable list && !(value is string)) {
			return "[" + string.Join (", ", list.Cast<object> ().Select (Format)) + "]";
		}
		if (value is float f) {
			// Floats show up to three decimals: 1.23456 prints "1.235" and 2 prints "2".
			return f.ToString ("0.###", inv);
		}
		return value == null ? "null" : Convert.ToString (value, inv);
	}
}
