// Stand-in for the Unity engine's player loop: the public entry that a host calls to register
// scenes, load one and run frames, calling the scripts' messages in the engine's order.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<int, string> names = new Dictionary<int, string> ();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action> ();
		static readonly List<GameObject> doomed = new List<GameObject> ();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();
		internal static int loadedLevel, frame;
		internal static int? pending;
		internal static float time;

		public static void Register (int index, string name, Action build) {
			names [index] = name;
			builders [index] = build;
		}
		public static string SceneName (int index) { return names [index]; }
		internal static int SceneIndex (string name) {
			foreach (var pair in names) if (pair.Value == name) return pair.Key;
			throw new ArgumentException ("no scene " + name);
		}

		/// A fresh game: no object, no saved pref, no ad loaded, normal time.
		public static void Reset () {
			foreach (GameObject o in Objects) o.dead = true;
			Objects.Clear ();
			doomed.Clear ();
			pending = null;
			time = 0;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll ();
			Input.held.Clear ();
			Physics.touching.Clear ();
			Advertisements.Advertisement.ready = false;
			AdmobPlugin.loaded = false;
		}

		/// Every object but those kept by DontDestroyOnLoad goes, the scene is built, its objects
		/// wake, and the kept objects hear OnLevelWasLoaded.
		public static void Load (int index) {
			foreach (GameObject o in Objects.ToArray ()) if (!Root (o).kept) Kill (o);
			List<MonoBehaviour> survivors = Behaviours ();
			loadedLevel = index;
			builders [index] ();
			Console.WriteLine ("scene: " + index + " " + names [index]);
			Wake ();
			foreach (MonoBehaviour b in survivors) Send (b, "OnLevelWasLoaded", index);
			Sweep ();
		}

		public static void Frame (float seconds) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.started && Runs (b)) {
					b.started = true;
					Send (b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours ()) Send (b, "Update");
			foreach (MonoBehaviour b in Behaviours ()) {
				foreach (Coroutine c in b.routines.ToArray ()) {
					if (!Runs (b) || c.frame == frame || time < c.until) continue;
					try {
						if (!Step (c)) b.routines.Remove (c);
					} catch (Exception e) {
						b.routines.Remove (c);
						Console.WriteLine ("error: " + b.GetType ().Name + " coroutine: " + e.Message);
					}
				}
			}
			// Physics steps here after Update and coroutines, while Unity runs its physics step
			// before Update within a frame.
			Physics.Step ();
			// OnDrawGizmos is sent every frame here; Unity calls it only in the editor, not in a
			// running player.
			foreach (MonoBehaviour b in Behaviours ()) Send (b, "OnDrawGizmos");
			Sweep ();
			if (pending.HasValue) {
				int index = pending.Value;
				pending = null;
				Load (index);
			}
			Input.held.Clear ();
		}

		/// The key is held in the next frame.
		public static void Hold (KeyCode key) { Input.held.Add (key); }

		internal static bool Step (Coroutine c) {
			if (!c.routine.MoveNext ()) return false;
			c.frame = frame;
			c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds : time;
			return true;
		}

		internal static void Wake () {
			foreach (GameObject o in Objects.ToArray ()) {
				if (!o.Alive || !o.activeInHierarchy) continue;
				foreach (Component c in o.components.ToArray ()) {
					if (c is MonoBehaviour b && !b.awoken) {
						b.awoken = true;
						Send (b, "Awake");
					}
				}
			}
		}

		internal static void Destroy (GameObject o) { doomed.Add (o); }

		static void Sweep () {
			foreach (GameObject o in doomed.ToArray ()) Kill (o);
			doomed.Clear ();
		}

		static void Kill (GameObject o) {
			o.dead = true;
			Objects.Remove (o);
			foreach (Transform child in o.transform) Kill (child.gameObject);
		}

		internal static GameObject Root (GameObject o) {
			Transform t = o.transform;
			while (t.parent) t = t.parent;
			return t.gameObject;
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject o in Objects.ToArray ())
				foreach (Component c in o.components) if (c is MonoBehaviour b && b.awoken) list.Add (b);
			return list;
		}

		static bool Runs (MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		/// Calls a script's message if it has one; an exception is printed as one line and the
		/// loop goes on, as the engine logs it.
		internal static void Send (MonoBehaviour b, string message, params object[] args) {
			// Because disabled scripts are skipped, Awake is never sent to a disabled script on an
			// active object, since Wake marks it awoken anyway; Unity does call Awake on such a
			// script.
			if (!Runs (b)) return;
			var key = (b.GetType (), message);
			if (!messages.TryGetValue (key, out MethodInfo method)) messages [key] = method = key.Item1.GetMethod (message, AnyInstance);
			if (method == null) return;
			try {
				method.Invoke (b, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.WriteLine ("error: " + key.Item1.Name + "." + message + ": " + e.InnerException.Message);
			}
		}

		/// Fills what the editor's serializer would: strings, arrays and serializable classes.
		internal static void Serialize (object target) {
			foreach (FieldInfo f in target.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				Type t = f.FieldType;
				if (f.GetValue (target) != null || t.IsValueType) continue;
				if (t == typeof (string)) f.SetValue (target, "");
				else if (t.IsArray) f.SetValue (target, Array.CreateInstance (t.GetElementType (), 0));
				else if (Attribute.IsDefined (t, typeof (SerializableAttribute)) && !typeof (Object).IsAssignableFrom (t)) {
					object value = Activator.CreateInstance (t);
					Serialize (value);
					f.SetValue (target, value);
				}
			}
		}
	}
}
