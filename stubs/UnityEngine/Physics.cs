// Stand-in for the Unity engine's physics: a collider is the box of its transform's position and
// scale; rays and trigger overlaps are tested against those boxes. Wheels and bodies only hold
// their values: nothing moves by itself.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;
		internal Vector3 min { get { return transform.position - Half; } }
		internal Vector3 max { get { return transform.position + Half; } }
		Vector3 Half { get { Vector3 s = transform.localScale; return new Vector3 (MathF.Abs (s.x), MathF.Abs (s.y), MathF.Abs (s.z)) * 0.5f; } }
	}

	public class WheelCollider : Component {
		public float rpm, steerAngle, motorTorque, brakeTorque;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public static class LayerMask {
		// The project's layers, by number.
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "IgnoreCollision" };
		public static int NameToLayer (string layerName) { return Array.IndexOf (layers, layerName); }
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			return Raycast (ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		/// Hits the nearest box that the ray enters within its length; a box that holds the start
		/// is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders ()) {
				float t = Enter (origin, d, c.min, c.max);
				if (t > 0 && t <= maxDistance && (!hitInfo.collider || t < hitInfo.distance))
					hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = c };
			}
			return hitInfo.collider;
		}

		// The distance at which the ray enters the box: 0 when it starts inside, -1 for a miss.
		static float Enter (Vector3 o, Vector3 d, Vector3 min, Vector3 max) {
			float[] from = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (MathF.Abs (dir [i]) < 1e-8f) {
					if (from [i] < lo [i] || from [i] > hi [i]) return -1;
					continue;
				}
				float t1 = (lo [i] - from [i]) / dir [i], t2 = (hi [i] - from [i]) / dir [i];
				near = MathF.Max (near, MathF.Min (t1, t2));
				far = MathF.Min (far, MathF.Max (t1, t2));
				if (near > far) return -1;
			}
			return near;
		}

		/// OnTriggerEnter / OnTriggerExit reach both objects when a trigger box and another box
		/// start or stop overlapping.
		internal static void Step () {
			List<Collider> all = Colliders ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					if ((a.isTrigger || b.isTrigger) && a.min.x <= b.max.x && b.min.x <= a.max.x
						&& a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z)
						now.Add ((a, b));
				}
			}
			foreach (var pair in now) if (!touching.Contains (pair)) Tell (pair, "OnTriggerEnter");
			foreach (var pair in touching) if (!now.Contains (pair) && pair.Item1 && pair.Item2) Tell (pair, "OnTriggerExit");
			touching = now;
		}

		static void Tell ((Collider a, Collider b) pair, string message) {
			foreach (Component c in pair.a.gameObject.components) if (c is MonoBehaviour m) Engine.Send (m, message, pair.b);
			foreach (Component c in pair.b.gameObject.components) if (c is MonoBehaviour m) Engine.Send (m, message, pair.a);
		}

		static List<Collider> Colliders () {
			List<Collider> list = new List<Collider> ();
			foreach (GameObject o in Engine.Objects)
				if (o.activeInHierarchy) foreach (Component c in o.components) if (c is Collider col) list.Add (col);
			return list;
		}
	}
}
