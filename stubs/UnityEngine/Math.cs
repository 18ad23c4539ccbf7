// Stand-in for UnityEngine's math types (Vector3, Quaternion, Mathf, Random, Rect, Color, Ray): only what the scripts call.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Vector3, this has no == or != operator. Unity's operators compare within a
	/// small tolerance, while here only Equals is available, and it compares the fields exactly.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt (sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-6f ? this / m : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

		// In degrees, 0 to 180.
		public static float Angle (Vector3 from, Vector3 to)
		{
			float d = from.magnitude * to.magnitude;
			return d < 1e-6f ? 0 : (float)(Math.Acos (Math.Clamp (Dot (from, to) / d, -1, 1)) * 180 / Math.PI);
		}

		/// <summary>
		/// Prints at most one decimal and drops trailing zeros, as (1, 0, 4), where Unity prints a
		/// fixed number of decimals, as (1.0, 0.0, 4.0). The tests match log lines written in this
		/// form.
		/// </summary>
		public override string ToString () { return string.Format ("({0:0.#}, {1:0.#}, {2:0.#})", x, y, z); }
	}

	// A rotation held as the rotated right, up and forward axes.
	public struct Quaternion
	{
		Vector3 r, u, f;

		public static Quaternion identity { get { return new Quaternion { r = Vector3.right, u = Vector3.up, f = Vector3.forward }; } }

		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross (Vector3.up, f).normalized;
			if (r.sqrMagnitude == 0) r = Vector3.Cross (f, Vector3.forward).normalized;
			return new Quaternion { r = r, u = Vector3.Cross (f, r), f = f };
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			if (q.f.sqrMagnitude == 0) q = identity;
			return q.r * v.x + q.u * v.y + q.f * v.z;
		}
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Clamp01 (float f) { return Math.Clamp (f, 0, 1); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random ();

		public static int seed { set { rng = new System.Random (value); } }

		// The maximum is left out.
		public static int Range (int min, int max) { return min < max ? rng.Next (min, max) : min; }

		// The maximum is held.
		public static float Range (float min, float max) { return min + (max - min) * rng.Next (0, 1 << 24) / (float)((1 << 24) - 1); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public bool Contains (Vector3 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin; this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
	}
}
