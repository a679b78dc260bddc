// Stand-in for Unity's math types (UnityEngine): Vector2, Vector3, Vector4, Quaternion, Mathf, Color,
// Rect, Bounds, Ray, Random. Unity's conventions: left-handed axes (x right, y up, z forward),
// angles in degrees, Euler angles applied Z, then X, then Y.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		internal float magnitude { get { return MathF.Sqrt(x * x + y * y); } }

		public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

		// Unsigned angle in degrees between the two directions (0 if either is zero).
		public static float Angle(Vector2 from, Vector2 to)
		{
			float d = MathF.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			if (d < 1e-15f) return 0f;
			return MathF.Acos(Mathf.Clamp(Dot(from, to) / d, -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override bool Equals(object o) { return o is Vector2 v && x == v.x && y == v.y; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return MathText.Of("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float this[int i]
		{
			get
			{
				switch (i) { case 0: return x; case 1: return y; case 2: return z; }
				throw new IndexOutOfRangeException("Invalid Vector3 index!");
			}
			internal set
			{
				switch (i) { case 0: x = value; return; case 1: y = value; return; case 2: z = value; return; }
				throw new IndexOutOfRangeException("Invalid Vector3 index!");
			}
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		internal static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		internal float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { return Normalize(this); } }

		// Unit vector in v's direction; zero when v is (almost) zero.
		public static Vector3 Normalize(Vector3 v)
		{
			float m = v.magnitude;
			return m > 1e-5f ? Div(v, m) : zero;
		}
		public void Normalize() { this = Normalize(this); }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		// t is clamped to 0..1.
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		// Turns a toward b by t of the angle between them, and blends their lengths; t clamped to 0..1.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float ma = a.magnitude, mb = b.magnitude;
			if (ma < 1e-5f || mb < 1e-5f) return Lerp(a, b, t);
			float dot = Dot(a, b) / (ma * mb);
			if (dot > 1f - 1e-5f) return Lerp(a, b, t);
			Vector3 an = Div(a, ma);
			Vector3 axis;
			float angle;
			if (dot < -1f + 1e-5f) {
				// Opposite directions: turn about any axis at right angles to a.
				axis = Cross(an, MathF.Abs(an.x) < 0.9f ? right : up).normalized;
				angle = 180f * t;
			} else {
				axis = Cross(a, b).normalized;
				angle = MathF.Acos(dot) * Mathf.Rad2Deg * t;
			}
			return Quaternion.Rotate(Quaternion.AngleAxis(angle, axis), an) * (ma + (mb - ma) * t);
		}

		internal static Vector3 Div(Vector3 v, float f) { return new Vector3(v.x / f, v.y / f, v.z / f); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override bool Equals(object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return MathText.Of("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		internal float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public override bool Equals(object o) { return o is Vector4 v && x == v.x && y == v.y && z == v.z && w == v.w; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return MathText.Of("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Euler angles in degrees, each in 0..360 (x in 0..90 or 270..360).
		public Vector3 eulerAngles
		{
			get { return ToEuler(this); }
			set { this = Euler(value); }
		}

		// Angle in degrees between two rotations.
		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = MathF.Min(MathF.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w), 1f);
			return dot > 1f - 1e-6f ? 0f : MathF.Acos(dot) * 2f * Mathf.Rad2Deg;
		}

		// Rotation that turns +z to forward and +y as near to upwards as it can go.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 z = forward;
			float m = z.magnitude;
			// A zero forward gives identity here with no console message, while Unity also logs
			// that the look rotation viewing vector is zero.
			if (m < 1e-5f) return identity;
			z = Vector3.Div(z, m);
			Vector3 xa = Vector3.Cross(upwards, z);
			m = xa.magnitude;
			if (m < 1e-5f) return FromTo(Vector3.forward, z);
			xa = Vector3.Div(xa, m);
			Vector3 ya = Vector3.Cross(z, xa);
			return FromAxes(xa, ya, z);
		}

		// --- shared with the other stand-in files ---

		internal static Quaternion Euler(float x, float y, float z)
		{
			return Mul(Mul(AngleAxis(y, Vector3.up), AngleAxis(x, Vector3.right)), AngleAxis(z, Vector3.forward));
		}
		internal static Quaternion Euler(Vector3 deg) { return Euler(deg.x, deg.y, deg.z); }

		// a * b: b applied first, then a.
		internal static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// q * v.
		internal static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
			float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
			float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
			float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
				(xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
				(xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n <= 0f) return identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		// Turn of deg degrees about axis (clockwise looking along the axis, as in Unity).
		internal static Quaternion AngleAxis(float deg, Vector3 axis)
		{
			axis = axis.normalized;
			if (axis.x == 0f && axis.y == 0f && axis.z == 0f) return identity;
			float h = deg * Mathf.Deg2Rad * 0.5f, s = MathF.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(h));
		}

		// Euler angles (degrees, 0..360) of q, so that Euler(ToEuler(q)) is the same rotation.
		internal static Vector3 ToEuler(Quaternion q)
		{
			double n = Math.Sqrt((double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w);
			if (n <= 0) return Vector3.zero;
			double x = q.x / n, y = q.y / n, z = q.z / n, w = q.w / n;
			// Entries of the rotation matrix (row, column) = Ry * Rx * Rz.
			double m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y), m12 = 2 * (y * z - w * x);
			double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
			double m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - w * y);
			double cx = Math.Sqrt(m02 * m02 + m22 * m22);
			double ex = Math.Atan2(-m12, cx), ey, ez;
			if (cx > 1e-6) {
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			} else {
				// Looking straight up or down: y and z turn about the same axis; put it all in y.
				ey = Math.Atan2(-m20, m00);
				ez = 0;
			}
			return new Vector3(Deg360(ex), Deg360(ey), Deg360(ez));
		}

		static float Deg360(double rad)
		{
			double d = rad * (180.0 / Math.PI) % 360.0;
			if (d <= 0) d += 360.0;
			float f = (float)d;
			return f >= 360f ? 0f : f;
		}

		// Shortest turn taking unit vector a to unit vector b.
		static Quaternion FromTo(Vector3 a, Vector3 b)
		{
			float dot = Mathf.Clamp(Vector3.Dot(a, b), -1f, 1f);
			Vector3 axis = Vector3.Cross(a, b);
			if (axis.magnitude < 1e-6f) {
				if (dot > 0f) return identity;
				axis = Vector3.Cross(a, MathF.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up);
			}
			return AngleAxis(MathF.Acos(dot) * Mathf.Rad2Deg, axis);
		}

		// Rotation whose matrix has columns xa, ya, za (orthonormal).
		static Quaternion FromAxes(Vector3 xa, Vector3 ya, Vector3 za)
		{
			float m00 = xa.x, m10 = xa.y, m20 = xa.z;
			float m01 = ya.x, m11 = ya.y, m21 = ya.z;
			float m02 = za.x, m12 = za.y, m22 = za.z;
			float t = m00 + m11 + m22, s;
			Quaternion q;
			if (t > 0f) {
				s = MathF.Sqrt(t + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				s = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public override bool Equals(object o) { return o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return MathText.Of("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public static class Mathf
	{
		internal const float Deg2Rad = MathF.PI / 180f;
		internal const float Rad2Deg = 180f / MathF.PI;

		public static float Abs(float f) { return MathF.Abs(f); }
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
		public static float Pow(float f, float p) { return MathF.Pow(f, p); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
		// t is clamped to 0..1.
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		// Smooth 2D gradient noise (Perlin's improved noise), 0..1, 0.5 at whole-number points.
		public static float PerlinNoise(float x, float y)
		{
			float fx = MathF.Floor(x), fy = MathF.Floor(y);
			int xi = (int)fx & 255, yi = (int)fy & 255;
			float dx = x - fx, dy = y - fy;
			float u = Fade(dx), v = Fade(dy);
			int[] p = Perm;
			int a = p[xi] + yi, b = p[xi + 1] + yi;
			float n00 = Grad(p[a], dx, dy), n10 = Grad(p[b], dx - 1f, dy);
			float n01 = Grad(p[a + 1], dx, dy - 1f), n11 = Grad(p[b + 1], dx - 1f, dy - 1f);
			float n = Mix(Mix(n00, n10, u), Mix(n01, n11, u), v);
			// The result is clamped to 0..1 here, while Unity's Perlin noise can come out slightly
			// below 0 or slightly above 1.
			return Clamp01(0.5f + 0.5f * n);
		}

		static float Fade(float t) { return t * t * t * (t * (t * 6f - 15f) + 10f); }
		static float Mix(float a, float b, float t) { return a + (b - a) * t; }
		static float Grad(int h, float x, float y)
		{
			switch (h & 7) {
				case 0: return x + y;
				case 1: return -x + y;
				case 2: return x - y;
				case 3: return -x - y;
				case 4: return x;
				case 5: return -x;
				case 6: return y;
				default: return -y;
			}
		}

		// A fixed shuffle of 0..255, repeated once, so the noise is the same on every run.
		static readonly int[] Perm = MakePerm();
		static int[] MakePerm()
		{
			int[] p = new int[512];
			for (int i = 0; i < 256; i++) p[i] = i;
			uint s = 12345;
			for (int i = 255; i > 0; i--) {
				s = s * 1664525u + 1013904223u;
				int j = (int)((s >> 8) % (uint)(i + 1));
				int t = p[i]; p[i] = p[j]; p[j] = t;
			}
			for (int i = 0; i < 256; i++) p[256 + i] = p[i];
			return p;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color yellow { get { return new Color(1f, 235f / 255f, 4f / 255f, 1f); } }

		public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }

		public override bool Equals(object o) { return o is Color c && r == c.r && g == c.g && b == c.b && a == c.a; }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
		public override string ToString() { return MathText.Of("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		internal float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		// Inside: from x up to (not including) x+width, likewise in y.
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }

		public override bool Equals(object o) { return o is Rect r && x == r.x && y == r.y && width == r.width && height == r.height; }
		public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }
		public override string ToString() { return MathText.Of("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public struct Bounds
	{
		public Vector3 center { get; set; }
	}

	// Declared by a script's field; nothing makes one.
	public struct Ray
	{
	}

	public static class Random
	{
		/// <summary>
		/// Random.value reads NextDouble, which lies in [0, 1), so it never returns 1 here, unlike
		/// Unity, whose Random.value includes 1.
		/// </summary>
		static System.Random rng = new System.Random();

		// 0..1.
		public static float value { get { return (float)rng.NextDouble(); } }

		// A point spread evenly over the disc of radius 1.
		public static Vector2 insideUnitCircle
		{
			get
			{
				double r = Math.Sqrt(rng.NextDouble()), t = rng.NextDouble() * 2 * Math.PI;
				return new Vector2((float)(r * Math.Cos(t)), (float)(r * Math.Sin(t)));
			}
		}

		// A point spread evenly over the ball of radius 1.
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true) {
					Vector3 v = new Vector3((float)(rng.NextDouble() * 2 - 1), (float)(rng.NextDouble() * 2 - 1), (float)(rng.NextDouble() * 2 - 1));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}
	}

	static class MathText
	{
		internal static string Of(string f, params object[] a) { return string.Format(CultureInfo.InvariantCulture, f, a); }
	}
}
