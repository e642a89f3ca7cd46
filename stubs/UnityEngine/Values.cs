// Unity stand-in: the value types and small static classes of the engine that the scripts call; not Unity's code.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }

		internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		internal static Vector3 scale (Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 unscale (Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

		// Turns v about the z axis by degrees.
		internal static Vector3 rotate (Vector3 v, float degrees) {
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		/// <summary>
		/// Holds no components, unlike Unity's identity rotation, which has w set to one.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	public enum ForceMode { Force, Impulse }

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		public static bool Approximately (float a, float b) { return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8); }
		public static int Min (int a, int b) { return Math.Min(a, b); }
		public static int Max (int a, int b) { return Math.Max(a, b); }
		public static int RoundToInt (float f) { return (int)Math.Round(f); }
	}

	public static class Random {
		/// <summary>
		/// A fixed seed gives the same sequence on every run, unlike Unity, which seeds its
		/// generator differently at each start.
		/// </summary>
		internal static System.Random source = new System.Random(0);

		// The maximum is left out.
		public static int Range (int min, int max) { return min < max ? source.Next(min, max) : min; }

		// The maximum can come out.
		public static float Range (float min, float max) { return min + (max - min) * source.Next(1 << 24) / ((1 << 24) - 1f); }
	}

	public static class Time {
		/// <summary>
		/// Nothing in this stub advances these, unlike Unity, which updates them every frame.
		/// </summary>
		public static float time;
		public static float deltaTime;
	}

	public static class Screen {
		/// <summary>
		/// Fixed sizes, unlike Unity, where these report the actual screen or window.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class RenderSettings {
		public static Color ambientLight;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}
