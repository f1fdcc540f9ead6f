/*
 * Drives the game from text commands. Main starts a fresh game, then passes each line of standard
 * input to Run until input ends. Run dispatches on the first word: click and set change live
 * objects through reflection, move places an object, key queues a key, wait runs frames, and show
 * prints state. Only click and wait advance the engine, in frames of FrameLength seconds. Any
 * exception from a command is printed as one line, and reading goes on.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// The engine's host part: starts the game, runs the player loop and takes typed commands from
/// standard input, one a line.
public static class Host {
	/// <summary>
	/// wait turns seconds into frames by multiplying by 60, so this value and that factor must
	/// change together.
	/// </summary>
	public const float FrameLength = 1f / 60;

	public static void Main () {
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null) Run (line);
	}

	/// A fresh game: nothing saved, nothing left of another, scene 0 loaded.
	public static void Start () {
		Engine.Reset ();
		MainMenuManager.CountOfWatchVideo = 0;
		Scenes.Register ();
		Engine.Load (0);
		// One frame so the scene's scripts get Start before any command arrives; Load by itself
		// does not send Start.
		Engine.Frame (FrameLength);
	}

	public static void Run (string line) {
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try {
			switch (w [0]) {
			case "click": Click (w [1], w.Length > 2 ? w [2] : null); break;
			// The value is the remaining words rejoined with single spaces.
			case "set": Set (Find (w [1]), w [2], string.Join (" ", w.Skip (3))); break;
			case "move": Find (w [1]).transform.position = Vector (w [2], w [3], w [4]); break;
			case "key": Engine.Hold (Enum.Parse<KeyCode> (w [1])); break;
			// wait 0.5 runs 30 frames; wait 0.01 gives 0.6, which Convert.ToInt32 rounds to one
			// frame; zero or a negative number runs none.
			case "wait": for (int i = Convert.ToInt32 (Number (w [1]) * 60); i > 0; i--) Engine.Frame (FrameLength); break;
			case "show": if (w.Length > 1) ShowObject (Find (w [1])); else ShowScreen (); break;
			default: Console.WriteLine ("unknown command: " + w [0]); break;
			}
		} catch (Exception e) {
			// A reflected call wraps a script's exception, so the inner message is shown when
			// there is one.
			Console.WriteLine ((e.InnerException ?? e).Message);
		}
	}

	/// A UI button: the public method on the live script that has it, then one frame.
	static void Click (string method, string arg) {
		// Takes the first script, in Engine.Objects order, on an active object whose own type
		// declares a public instance method of that name; inherited methods do not match.
		MonoBehaviour script = Engine.Objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<MonoBehaviour> ())
			.FirstOrDefault (b => b.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
		if (!script) throw new ArgumentException ("no button calls " + method);
		MethodInfo m = script.GetType ().GetMethod (method);
		try {
			// Each parameter is parsed from the same single argument, and a method without
			// parameters gets an empty array.
			m.Invoke (script, m.GetParameters ().Select (p => Parse (arg, p.ParameterType)).ToArray ());
		} finally {
			Engine.Frame (FrameLength);
		}
	}

	/// An inspector edit or a finger on a button: a public field, dotted for a nested one, or a settable property.
	static void Set (GameObject o, string path, string value) {
		string[] names = path.Split ('.');
		foreach (Component c in o.GetComponents<Component> ()) {
			object target = c;
			FieldInfo f = c.GetType ().GetField (names [0]);
			// For a.b.c the loop ends with target holding the value of a.b and f the field c; a
			// missing name leaves f null, and properties are tried instead.
			for (int i = 1; f != null && i < names.Length; i++) {
				target = f.GetValue (target);
				f = target.GetType ().GetField (names [i]);
			}
			// Properties match the whole path, so a dotted path never reaches one, and a field of
			// the same name wins.
			PropertyInfo p = c.GetType ().GetProperty (path);
			if (f != null) f.SetValue (target, Parse (value, f.FieldType));
			else if (Settable (p)) p.SetValue (c, Parse (value, p.PropertyType));
			else continue;
			return;
		}
		throw new ArgumentException ("no field " + path + " on " + o.name);
	}

	static bool Settable (PropertyInfo p) { return p != null && p.SetMethod != null && p.SetMethod.IsPublic; }

	static GameObject Find (string name) {
		// GameObject.Find sees only active objects; the fallback also finds inactive ones, such as
		// closed windows.
		GameObject o = GameObject.Find (name) ?? Engine.Objects.Find (g => g.name == name);
		if (!o) throw new ArgumentException ("no object " + name);
		return o;
	}

	/// <summary>
	/// A Vector3 is written x,y,z, for example 1,0,2.5; other values use the invariant culture, so
	/// decimals take a dot.
	/// </summary>
	static object Parse (string s, Type t) {
		if (t == typeof (Vector3)) {
			string[] xyz = s.Split (',');
			return Vector (xyz [0], xyz [1], xyz [2]);
		}
		if (t.IsEnum) return Enum.Parse (t, s);
		return Convert.ChangeType (s, t, CultureInfo.InvariantCulture);
	}

	static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	static Vector3 Vector (string x, string y, string z) { return new Vector3 (Number (x), Number (y), Number (z)); }

	/// The screen: each active object that holds a text, an image, a fading window or a sound.
	static void ShowScreen () {
		Console.WriteLine ("scene " + Application.loadedLevel + " " + Engine.SceneName (Application.loadedLevel) + ", time scale " + Describe (Time.timeScale));
		foreach (GameObject o in Engine.Objects) {
			if (!o.activeInHierarchy) continue;
			string name = "  " + (o.transform.parent ? o.transform.parent.name + "/" : "") + o.name + ": ";
			Text text = o.GetComponent<Text> ();
			Image image = o.GetComponent<Image> ();
			CanvasGroup group = o.GetComponent<CanvasGroup> ();
			AudioSource audio = o.GetComponent<AudioSource> ();
			if (text) Console.WriteLine (name + "\"" + text.text + "\" " + text.color);
			if (image) Console.WriteLine (name + "image " + Describe (image.sprite) + " " + image.color);
			if (group) Console.WriteLine (name + "alpha " + Describe (group.alpha));
			if (audio) Console.WriteLine (name + "sound " + Describe (audio.clip) + (audio.isPlaying ? " playing" : " silent") + ", volume " + Describe (audio.volume));
		}
	}

	/// An object: where it is, whether it is active, and its components' public fields and settable properties.
	static void ShowObject (GameObject o) {
		Console.WriteLine (o.name + ": position " + o.transform.position + ", rotation " + o.transform.localEulerAngles + ", " + (o.activeInHierarchy ? "active" : "inactive"));
		var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		foreach (Component c in o.GetComponents<Component> ()) {
			if (c is Transform) continue;
			var fields = c.GetType ().GetFields (flags).Select (f => f.Name + "=" + Describe (f.GetValue (c)));
			var properties = c.GetType ().GetProperties (flags).Where (Settable).Select (p => p.Name + "=" + Describe (p.GetValue (c)));
			Console.WriteLine ("  " + c.GetType ().Name + ": " + string.Join (", ", fields.Concat (properties)));
		}
	}

	static string Describe (object v) {
		// Order matters: a destroyed Unity object reads as null, and a string is quoted before the
		// IEnumerable case could list its characters.
		switch (v) {
		case null: return "null";
		case UnityEngine.Object u: return u ? u.name : "null";
		case string s: return "\"" + s + "\"";
		case float f: return f.ToString ("0.###", CultureInfo.InvariantCulture);
		case IEnumerable list: return "[" + string.Join (", ", list.Cast<object> ().Select (Describe)) + "]";
		}
		Type t = v.GetType ();
		if (t.IsClass) return "{" + string.Join (", ", t.GetFields ().Select (f => f.Name + "=" + Describe (f.GetValue (v)))) + "}";
		return Convert.ToString (v, CultureInfo.InvariantCulture);
	}
}
