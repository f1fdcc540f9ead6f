// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform): only what the game's scripts call. Not the engine; Engine.cs runs the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		string ownName;
		internal bool dead;
		public virtual string name { get { return ownName; } set { ownName = value; } }
		internal virtual bool Alive { get { return !dead; } }

		// A destroyed object counts as null, as in the engine.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && o.Alive; }
		public static bool operator == (Object a, Object b) {
			if (!a || !b) return !a && !b;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object other && this == other; }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }

		/// <summary>
		/// Destroying a component removes its whole GameObject here, unlike Unity, which removes
		/// only that component.
		/// </summary>
		public static void Destroy (Object o) { Engine.Destroy (o is Component c ? c.gameObject : (GameObject)o); }
		/// <summary>
		/// The root of a child object is marked as kept; Unity applies DontDestroyOnLoad only to
		/// root objects and warns for others.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) { Engine.Root (o is Component c ? c.gameObject : (GameObject)o).kept = true; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool activeSelf = true, kept;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}
		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Unlike Unity, which sends Awake inside AddComponent on an active object, the new script
		/// here waits for the next Engine.Wake, as at the end of a scene build or on
		/// SetActive(true).
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			Engine.Serialize (c);
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () {
			foreach (Component c in components) if (c is T t) return t;
			return default (T);
		}
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		/// <summary>
		/// Inactive children are searched here too, unlike Unity's default, which skips inactive
		/// objects.
		/// </summary>
		public T GetComponentInChildren<T> () {
			T own = GetComponent<T> ();
			if (own != null) return own;
			foreach (Transform child in transform) {
				T found = child.gameObject.GetComponentInChildren<T> ();
				if (found != null) return found;
			}
			return default (T);
		}
		public void SetActive (bool value) {
			activeSelf = value;
			if (value) Engine.Wake ();
		}
		public static GameObject Find (string name) {
			return Engine.Objects.Find (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Alive { get { return !dead && gameObject.Alive; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal readonly List<Coroutine> routines = new List<Coroutine> ();

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine };
			if (Engine.Step (c)) routines.Add (c);
			return c;
		}
		public Coroutine StartCoroutine (string methodName, object value) {
			var method = GetType ().GetMethod (methodName, Engine.AnyInstance);
			return StartCoroutine ((IEnumerator)method.Invoke (this, new[] { value }));
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal float until;
		internal int frame;
	}

	/// Position, rotation and scale relative to the parent. The parent's scale is not applied to
	/// its children; rotation math is handed on to System.Numerics.
	public class Transform : Component, IEnumerable {
		Transform parentT;
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal N.Quaternion localRotation = N.Quaternion.Identity;

		public Transform parent {
			get { return parentT; }
			set {
				if (parentT) parentT.children.Remove (this);
				parentT = value;
				if (value) value.children.Add (this);
			}
		}
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		internal N.Quaternion rotation { get { return parentT ? parentT.rotation * localRotation : localRotation; } }
		public Vector3 position {
			get { return parentT ? parentT.position + parentT.TransformDirection (localPosition) : localPosition; }
			set { localPosition = parentT ? parentT.InverseTransformPoint (value) : value; }
		}
		public Vector3 localEulerAngles {
			get { return Quaternion.ToEuler (localRotation); }
			set { localRotation = Quaternion.FromEuler (value); }
		}
		public Vector3 forward { get { return TransformDirection (new Vector3 (0, 0, 1)); } }
		public Vector3 up { get { return TransformDirection (new Vector3 (0, 1, 0)); } }

		public Vector3 TransformDirection (Vector3 direction) { return N.Vector3.Transform (direction, rotation); }
		public Vector3 InverseTransformPoint (Vector3 point) {
			return N.Vector3.Transform (point - position, N.Quaternion.Inverse (rotation));
		}
		public void Rotate (float x, float y, float z) {
			localRotation = localRotation * Quaternion.FromEuler (new Vector3 (x, y, z));
		}
		public void LookAt (Transform target) {
			Vector3 d = (target.position - position).normalized;
			N.Quaternion world = Quaternion.FromEuler (new Vector3 (-MathF.Asin (d.y) * Mathf.Rad2Deg, MathF.Atan2 (d.x, d.z) * Mathf.Rad2Deg, 0));
			localRotation = parentT ? N.Quaternion.Inverse (parentT.rotation) * world : world;
		}
	}
}
