// Stand-in for the Unity engine's services that the game's scripts call: time, input, the
// application, saved prefs, resources, web requests, audio, UI, scenes and video ads. What a
// player would see or hear that no screen shows here is printed, one line each.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode> ();
		public static bool GetKey (KeyCode key) { return held.Contains (key); }
	}

	public enum RuntimePlatform { Android }

	public enum SystemLanguage { English, French, German, Russian, Spanish, Turkish, Unknown }

	public static class Application {
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		// The machine's UI language.
		public static SystemLanguage systemLanguage {
			get {
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (!c.IsNeutralCulture) c = c.Parent;
				return Enum.TryParse (c.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
			}
		}
		// The scene loads at the end of the frame.
		public static void LoadLevel (int index) { Engine.pending = index; }
		public static void LoadLevel (string name) { Engine.pending = Engine.SceneIndex (name); }
		public static void OpenURL (string url) { Console.WriteLine ("url: " + url); }
	}

	/// Saved prefs, kept in memory for the life of the program.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static int GetInt (string key) { return prefs.TryGetValue (key, out object v) && v is int i ? i : 0; }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static string GetString (string key) { return prefs.TryGetValue (key, out object v) && v is string s ? s : ""; }
		public static void SetString (string key, string value) { prefs [key] = value; }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		/// Reads Resources/NAME.txt beside the program.
		public static Object Load (string path) {
			string file = System.IO.Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return System.IO.File.Exists (file) ? new TextAsset { name = path, text = System.IO.File.ReadAllText (file) } : null;
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine ("log: " + message); }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	/// The editor's drawing of gizmos; nothing is drawn here.
	public static class Gizmos {
		public static Color color;
		public static void DrawCube (Vector3 center, Vector3 size) { }
		public static void DrawLine (Vector3 from, Vector3 to) { }
		public static void DrawSphere (Vector3 center, float radius) { }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WWWForm {
		internal readonly List<string> fields = new List<string> ();
		public void AddField (string fieldName, string value) { fields.Add (fieldName + "=" + value); }
	}

	/// A web request. No game server is rebuilt: it completes at once with empty text and an error.
	public class WWW {
		public string text { get; private set; }
		public WWW (string url, WWWForm form) {
			text = "";
			Console.WriteLine ("www: \"" + url + "\" " + string.Join (" ", form.fields) + ": error, no game server");
		}
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float level = 1;
		public float volume { get { return level; } set { level = Mathf.Clamp (value, 0, 1); } }
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class CanvasGroup : Component {
		float level = 1;
		public float alpha { get { return level; } set { level = Mathf.Clamp (value, 0, 1); } }
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) { }
	}

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
		public Color color = new Color (1, 1, 1);
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1);
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex { get { return Engine.loadedLevel; } }
	}

	public static class SceneManager {
		public static Scene GetActiveScene () { return new Scene (); }
	}
}

namespace UnityEngine.Advertisements {
	/// Video ads: ready after Initialize; Show uses the ready one up.
	public static class Advertisement {
		internal static bool ready;
		public static void Initialize (string gameId) { ready = true; }
		public static bool IsReady () { return ready; }
		public static void Show () {
			if (!ready) return;
			ready = false;
			Console.WriteLine ("ads: video shown");
		}
	}
}
