// Stand-in for the Unity engine's math types (UnityEngine): vectors, quaternions, Rect, Color, Ray,
// Mathf and Random. The arithmetic is handed on to System.Numerics.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 Num { get { return new N.Vector3(x, y, z); } }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return Num.Length(); } }
		/// <summary>
		/// Only an exact zero length gives zero here; Unity also gives zero for lengths below a
		/// small epsilon.
		/// </summary>
		public Vector3 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.Num + b.Num); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.Num - b.Num); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.Num * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.Num / d); }
		public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a.Num, b.Num); }
		public static float Dot(Vector3 a, Vector3 b) { return N.Vector3.Dot(a.Num, b.Num); }
		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) { return new Vector3(N.Vector3.Reflect(inDirection.Num, inNormal.Num)); }
		/// <summary>
		/// This conversion is explicit, unlike Unity, which converts Vector3 to Vector2 implicitly.
		/// </summary>
		public static explicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>Euler angles in degrees, applied z, then x, then y, as in the engine.</summary>
	public struct Quaternion
	{
		N.Quaternion q;
		Quaternion(N.Quaternion q) { this.q = q; }
		const float Rad = MathF.PI / 180;

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad)); }
		public static Quaternion Inverse(Quaternion a) { return new Quaternion(N.Quaternion.Inverse(a.q)); }
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1))); }

		/// <summary>With the engine's up; a zero direction gives identity.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return Euler(-MathF.Asin(f.y) / Rad, MathF.Atan2(f.x, f.z) / Rad, 0);
		}

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, r = this * new Vector3(1, 0, 0), u = this * Vector3.up;
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
			}
		}

		static float Degrees(float radians) { return (radians / Rad + 360) % 360; }

		public static Vector3 operator *(Quaternion a, Vector3 v) { return new Vector3(N.Vector3.Transform(v.Num, a.q)); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(N.Quaternion.Concatenate(b.q, a.q)); }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)MathF.Floor(f); }
	}

	public static class Random
	{
		static int current;
		static System.Random generator = new System.Random();

		/// <summary>Set it for repeatable runs.</summary>
		public static int seed { get { return current; } set { current = value; generator = new System.Random(value); } }

		/// <summary>max is excluded; an empty range gives min.</summary>
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }

		/// <summary>
		/// Prints four whole numbers separated by spaces, unlike Unity, which labels each field in
		/// parentheses.
		/// </summary>
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0:F0} {1:F0} {2:F0} {3:F0}", x, y, width, height); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color red { get { return new Color { r = 1, a = 1 }; } }
		public static Color green { get { return new Color { g = 1, a = 1 }; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
	}
}
