/*
 * Stands in for the Unity engine: its value types, Mathf and Random.
 */
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2 (0, 0);
		public float sqrMagnitude => x * x + y * y;
		public float magnitude => Mathf.Sqrt (sqrMagnitude);

		public void Normalize ()
		{
			float length = magnitude;
			this = length > 0 ? new Vector2 (x / length, y / length) : zero;
		}

		public static float Dot (Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator * (float d, Vector2 a) => new Vector2 (a.x * d, a.y * d);
		/// <summary>
		/// Exact comparison in this stub, whereas Unity's Vector2 == counts vectors within a tiny
		/// distance of each other as equal.
		/// </summary>
		public static bool operator == (Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator != (Vector2 a, Vector2 b) => !(a == b);
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color clear => new Color (0, 0, 0, 0);

		public static Color Lerp (Color from, Color to, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		// Colours count as equal when they are within a rounding error of each other.
		public static bool operator == (Color c1, Color c2)
		{
			float dr = c1.r - c2.r, dg = c1.g - c2.g, db = c1.b - c2.b, da = c1.a - c2.a;
			return dr * dr + dg * dg + db * db + da * da < 1e-10f;
		}

		public static bool operator != (Color c1, Color c2) => !(c1 == c2);
	}

	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

		public static Matrix4x4 Ortho (float left, float right, float bottom, float top, float zNear, float zFar)
		{
			return new Matrix4x4 {
				m00 = 2 / (right - left), m03 = -(right + left) / (right - left),
				m11 = 2 / (top - bottom), m13 = -(top + bottom) / (top - bottom),
				m22 = -2 / (zFar - zNear), m23 = -(zFar + zNear) / (zFar - zNear),
				m33 = 1
			};
		}
	}

	public static class Mathf
	{
		public static float Round (float f) => MathF.Round (f);
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01 (float value) => Clamp (value, 0, 1);
		public static float Min (float a, float b) => a < b ? a : b;
		public static float Max (float a, float b) => a > b ? a : b;
		public static int Min (int a, int b) => a < b ? a : b;
		public static int Max (int a, int b) => a > b ? a : b;
		/// <summary>
		/// Throws on an empty array here, because LINQ's Min does, whereas Unity's Mathf.Min
		/// returns 0 when given no values.
		/// </summary>
		public static int Min (params int[] values) => values.Min ();
		public static float Pow (float f, float p) => MathF.Pow (f, p);
		public static float Sqrt (float f) => MathF.Sqrt (f);
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		// An integer from min up to max, max excluded; min itself when max is not above it.
		public static int Range (int min, int max)
		{
			return max <= min ? min : generator.Next (min, max);
		}
	}
}
