// Stand-in for Unity's math types (UnityEngine): vectors, rotations, colours, rects and Mathf, as far
// as src/ and the rest of the stand-in use them.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	/// <summary>
	/// Unlike Unity's Vector3, this one defines no == operator, so equality is the exact field
	/// comparison of a struct rather than Unity's approximate one.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		// Divides each part; a zero scale part gives 0 rather than infinity.
		internal static Vector3 Divide (Vector3 a, Vector3 b) => new Vector3 (b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		// Rotates z degrees about z, then x about x, then y about y.
		public static Quaternion Euler (Vector3 degrees) {
			Quaternion About (float angle, float ax, float ay, float az) {
				float half = angle * Mathf.Deg2Rad / 2, s = MathF.Sin (half);
				return new Quaternion (ax * s, ay * s, az * s, MathF.Cos (half));
			}
			return About (degrees.y, 0, 1, 0) * About (degrees.x, 1, 0, 0) * About (degrees.z, 0, 0, 1);
		}

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color (1, 0, 0);
		public static Color white => new Color (1, 1, 1);
		public static Color clear => new Color (0, 0, 0, 0);
		public override string ToString () => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180;
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp (int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static int FloorToInt (float f) => (int)MathF.Floor (f);
	}
}
