// Stand-in for Unity's math types (UnityEngine), not the engine's code: the vector and rotation math
// the scripts call, in Unity's conventions (left-handed; Euler angles in degrees, applied Z, X, then Y).
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x*x + y*y); } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public float magnitude { get { return (float)Math.Sqrt(x*x + y*y + z*z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x*d, a.y*d, a.z*d); }
		public static Vector3 operator *(float d, Vector3 a) { return a*d; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a)*Mathf.Clamp01(t); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w*b.x + a.x*b.w + a.y*b.z - a.z*b.y, a.w*b.y + a.y*b.w + a.z*b.x - a.x*b.z,
				a.w*b.z + a.z*b.w + a.x*b.y - a.y*b.x, a.w*b.w - a.x*b.x - a.y*b.y - a.z*b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v)*2f;
			return v + t*q.w + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double half = angle*Math.PI/360.0;
			Vector3 a = axis*(float)(Math.Sin(half)/axis.magnitude);
			return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(half));
		}

		public static Quaternion Euler(Vector3 e) {
			return AngleAxis(e.y, Vector3.up)*AngleAxis(e.x, Vector3.right)*AngleAxis(e.z, Vector3.forward);
		}

		// Rolls nothing: yaw and pitch turn the forward axis onto the direction, with world up kept up.
		public static Quaternion LookRotation(Vector3 f) {
			if(f.magnitude == 0f) {
				return identity;
			}
			return Euler(new Vector3(-Mathf.Asin(f.y/f.magnitude)*Mathf.Rad2Deg, Mathf.Atan2(f.x, f.z)*Mathf.Rad2Deg, 0f));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			float s = a.x*b.x + a.y*b.y + a.z*b.z + a.w*b.w < 0f ? -t : t;
			Quaternion q = new Quaternion(a.x + (b.x*s - a.x*t), a.y + (b.y*s - a.y*t), a.z + (b.z*s - a.z*t), a.w + (b.w*s - a.w*t));
			float n = (float)Math.Sqrt(q.x*q.x + q.y*q.y + q.z*q.z + q.w*q.w);
			return new Quaternion(q.x/n, q.y/n, q.z/n, q.w/n);
		}

		public Vector3 eulerAngles {
			get {
				return new Vector3(degrees(Math.Asin(Math.Max(-1f, Math.Min(1f, 2f*(w*x - y*z))))),
					degrees(Math.Atan2(2f*(w*y + x*z), 1f - 2f*(x*x + y*y))), degrees(Math.Atan2(2f*(w*z + x*y), 1f - 2f*(x*x + z*z))));
			}
		}

		static float degrees(double radians) { return (float)((radians*180.0/Math.PI + 360.0)%360.0); }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 180f/PI;
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a)*Clamp01(t); }
		public static float MoveTowards(float current, float target, float maxDelta) {
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current)*maxDelta;
		}
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}
}
