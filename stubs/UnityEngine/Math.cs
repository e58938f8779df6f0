// Stand-in for the Unity engine, which can't be had here: vectors, rotations and Mathf.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance (Vector3 a, Vector3 b) { return MathF.Sqrt (Dot (a - b, a - b)); }

		// Unsigned angle in degrees, 0 when either vector is zero.
		public static float Angle (Vector3 from, Vector3 to)
		{
			float d = MathF.Sqrt (Dot (from, from) * Dot (to, to));
			if (d < 1e-15f) { return 0f; }
			return MathF.Acos (Math.Clamp (Dot (from, to) / d, -1f, 1f)) * 180f / MathF.PI;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		// Rotates about Z, then X, then Y, by angles in degrees.
		internal static Quaternion Euler (Vector3 e)
		{
			return AngleAxis (e.y, 0f, 1f, 0f) * AngleAxis (e.x, 1f, 0f, 0f) * AngleAxis (e.z, 0f, 0f, 1f);
		}

		static Quaternion AngleAxis (float degrees, float ax, float ay, float az)
		{
			float s = MathF.Sin (degrees * MathF.PI / 360f);
			return new Quaternion (ax * s, ay * s, az * s, MathF.Cos (degrees * MathF.PI / 360f));
		}

		internal static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0f) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}

		// The Z, X, Y angles of Euler, each in 0..360.
		public Vector3 eulerAngles {
			get {
				float ex = MathF.Asin (Math.Clamp (-2f * (y * z - w * x), -1f, 1f));
				float ey = MathF.Atan2 (2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
				float ez = MathF.Atan2 (2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (float radians) { return (radians * 180f / MathF.PI + 360f) % 360f; }
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }

		// t is clamped to 0..1.
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }

		// Eases along the shorter way round the circle.
		public static float LerpAngle (float a, float b, float t)
		{
			float delta = ((b - a) % 360f + 360f) % 360f;
			if (delta > 180f) { delta -= 360f; }
			return a + delta * Math.Clamp (t, 0f, 1f);
		}
	}
}
