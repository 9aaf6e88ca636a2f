// Stand-in for the Unity engine's maths types: vectors, rotations, colours, Mathf and Random.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp(t, 0, 1); return a + (b - a) * t; }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
		internal N.Vector3 N { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.N), angle * Mathf.Deg2Rad));
		}
		public static Quaternion Inverse(Quaternion r) { return new Quaternion(N.Quaternion.Inverse(r.q)); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
		public static Vector3 operator *(Quaternion r, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.N, r.q)); }

		public Vector3 eulerAngles
		{
			get
			{
				float x = q.X, y = q.Y, z = q.Z, w = q.W;
				float m00 = 1 - 2 * (y * y + z * z), m02 = 2 * (x * z + w * y), m10 = 2 * (x * y + w * z);
				float m11 = 1 - 2 * (x * x + z * z), m12 = 2 * (y * z - w * x), m20 = 2 * (x * z - w * y), m22 = 1 - 2 * (x * x + y * y);
				float ex = (float)Math.Asin(Mathf.Clamp(-m12, -1, 1)), ey, ez;
				if (Math.Abs(m12) < 0.9999f) {
					ey = (float)Math.Atan2(m02, m22);
					ez = (float)Math.Atan2(m10, m11);
				} else {
					ex = (float)Math.PI / 2 * Math.Sign(-m12);
					ey = (float)Math.Atan2(-m20, m00);
					ez = 0;
				}
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
		}
		static float Wrap(float a) { a %= 360; if (a < 0) a += 360; return Math.Abs(a - 360) < 1e-3f ? 0 : a; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		// The int form never returns max; the float form may return either end.
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
}
