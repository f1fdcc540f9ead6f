// Stand-in for the Unity engine's math types (Vector3, Quaternion, Mathf, Color, Ray, RaycastHit),
// handing rotations on to System.Numerics. Only what the game's scripts call.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : new Vector3 (); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		// Equal when closer than 1e-5, as in the engine.
		public static bool operator == (Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode () { return (x, y, z).GetHashCode (); }
		/// <summary>
		/// Trailing zeros are dropped, so 1 prints as 1; Unity's own Vector3 prints a fixed number
		/// of decimals.
		/// </summary>
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z); }

		public static implicit operator N.Vector3 (Vector3 v) { return new N.Vector3 (v.x, v.y, v.z); }
		public static implicit operator Vector3 (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Angle (Vector3 from, Vector3 to) {
			float d = from.magnitude * to.magnitude;
			if (d < 1e-15f) return 0;
			return MathF.Acos (Mathf.Clamp (Dot (from, to) / d, -1, 1)) * Mathf.Rad2Deg;
		}
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}
	}

	public struct Quaternion {
		N.Quaternion q;
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			return new Quaternion { q = N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis), angle / Mathf.Rad2Deg) };
		}
		public static Vector3 operator * (Quaternion rotation, Vector3 point) { return N.Vector3.Transform (point, rotation.q); }

		// Euler angles in degrees, applied z, then x, then y, as in the engine.
		internal static N.Quaternion FromEuler (Vector3 e) {
			return N.Quaternion.CreateFromYawPitchRoll (e.y / Mathf.Rad2Deg, e.x / Mathf.Rad2Deg, e.z / Mathf.Rad2Deg);
		}
		internal static Vector3 ToEuler (N.Quaternion q) {
			float x = MathF.Asin (Mathf.Clamp (2 * (q.W * q.X - q.Y * q.Z), -1, 1));
			float y = MathF.Atan2 (2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
			float z = MathF.Atan2 (2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
			return new Vector3 (Degrees (x), Degrees (y), Degrees (z));
		}
		static float Degrees (float radians) { return (radians * Mathf.Rad2Deg % 360 + 360) % 360; }
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float MoveTowards (float current, float target, float maxDelta) {
			return MathF.Abs (target - current) <= maxDelta ? target : current + MathF.Sign (target - current) * maxDelta;
		}
		public static float Atan2 (float y, float x) { return MathF.Atan2 (y, x); }
		// 1 for zero too, as in the engine.
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
		public static float Round (float f) { return MathF.Round (f); }
		public static float Abs (float f) { return MathF.Abs (f); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color green { get { return new Color (0, 1, 0); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f); } }
		/// <summary>
		/// Prints 1 as 1, where Unity's own Color prints three fixed decimals, as 1.000.
		/// </summary>
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}
}
