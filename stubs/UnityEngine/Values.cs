// A plain stand-in for Unity's engine: the value types and maths that the scripts use.
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 right { get { return new Vector2(1f, 0f); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

		public override string ToString() {
			return string.Format("({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Every component must match exactly here; Unity's Vector3 == counts two vectors equal
		/// when they differ by less than a tiny tolerance.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		/// <summary>
		/// Steps at most maxDistanceDelta toward target, and lands on it exactly once it is that near.
		/// </summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			if (distance <= maxDistanceDelta || distance == 0f) return target;
			return current + toTarget * (maxDistanceDelta / distance);
		}

		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Max(0f, Math.Min(1f, t));
			return a + (b - a) * t;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString() {
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {

		public float x;
		public float y;
		public float z;
		public float w;

		/// <summary>
		/// A turn of angle degrees about axis.
		/// </summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double half = angle * Math.PI / 360.0;
			float scale = (float)Math.Sin(half) / axis.magnitude;
			Quaternion q;
			q.x = axis.x * scale;
			q.y = axis.y * scale;
			q.z = axis.z * scale;
			q.w = (float)Math.Cos(half);
			return q;
		}

		public static Vector3 operator *(Quaternion q, Vector3 point) {
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 twice = Vector3.Cross(axis, point) * 2f;
			return point + twice * q.w + Vector3.Cross(axis, twice);
		}
	}

	public static class Mathf {
		/// <summary>
		/// Only an int overload exists here; Unity's Mathf also has Abs for float.
		/// </summary>
		public static int Abs(int value) { return Math.Abs(value); }
	}

	public static class Random {

		private static System.Random generator = new System.Random();

		/// <summary>
		/// A whole number from min up to max, max excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}

	public struct Rect {

		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public float grayscale { get { return 0.299f * r + 0.587f * g + 0.114f * b; } }

		public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
	}
}
