/*
 * Stand-in for the Unity engine's math types (not the engine): Vector2, Vector3, Quaternion, Color,
 * Mathf and Random, with the members the scripts call.
 */
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;

	public Vector2 (float x, float y) { this.x = x; this.y = y; }

	public static Vector2 zero => new Vector2(0, 0);
	public float magnitude => MathF.Sqrt(x * x + y * y);

	public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
	public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
	public override string ToString () => $"({x:0.##}, {y:0.##})";
}

public struct Vector3 {
	public float x, y, z;

	public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 one => new Vector3(1, 1, 1);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 down => new Vector3(0, -1, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator * (float d, Vector3 a) => a * d;
	public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	// Rotates about z, then x, then y, as the engine does.
	public static Quaternion Euler (Vector3 e)
	{
		float h = MathF.PI / 360;
		var qx = new Quaternion(MathF.Sin(e.x * h), 0, 0, MathF.Cos(e.x * h));
		var qy = new Quaternion(0, MathF.Sin(e.y * h), 0, MathF.Cos(e.y * h));
		var qz = new Quaternion(0, 0, MathF.Sin(e.z * h), MathF.Cos(e.z * h));
		return qy * qx * qz;
	}

	public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
	{
		t = Mathf.Clamp01(t);
		float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		if (dot < 0) {
			b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			dot = -dot;
		}
		float ka = 1 - t, kb = t;
		if (dot < 0.9995f) {
			float angle = MathF.Acos(dot), sin = MathF.Sin(angle);
			ka = MathF.Sin(ka * angle) / sin;
			kb = MathF.Sin(kb * angle) / sin;
		}
		return new Quaternion(a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb);
	}
}

public struct Color {
	public float r, g, b, a;

	public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static Color white => new Color(1, 1, 1, 1);
	public static Color black => new Color(0, 0, 0, 1);
	public static Color clear => new Color(0, 0, 0, 0);

	public static Color operator + (Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
	public static Color operator - (Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
	public static Color operator * (Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
	public static Color Lerp (Color x, Color y, float t) => x + (y - x) * Mathf.Clamp01(t);

	public static Color HSVToRGB (float h, float s, float v)
	{
		Func<float, float> f = n => {
			float k = (n + h * 6) % 6;
			return v - v * s * Math.Clamp(Math.Min(k, 4 - k), 0, 1);
		};
		return new Color(f(5), f(3), f(1));
	}

	/// <summary>
	/// Trailing zeros are dropped here, so a value prints as 0.5 where Unity's Color.ToString
	/// prints three fixed decimals, 0.500.
	/// </summary>
	public override string ToString () => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
}

public static class Mathf {
	public static float Pow (float f, float p) => MathF.Pow(f, p);
	public static float Abs (float f) => MathF.Abs(f);
	public static float Sin (float f) => MathF.Sin(f);
	public static float Min (float a, float b) => MathF.Min(a, b);
	public static float Max (float a, float b) => MathF.Max(a, b);
	public static int Max (int a, int b) => Math.Max(a, b);
	public static float Floor (float f) => MathF.Floor(f);
	public static float Round (float f) => MathF.Round(f);
	public static int RoundToInt (float f) => (int)MathF.Round(f);
	public static float Clamp01 (float f) => Math.Clamp(f, 0, 1);
	public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01(t);
}

public static class Random {
	static System.Random rng = new System.Random();

	/// <summary>The upper bound is exclusive, as in the engine.</summary>
	public static int Range (int min, int max) => max > min ? rng.Next(min, max) : min;

	/// <summary>
	/// Here max is never returned, because NextDouble stays below 1, while Unity's float Range can
	/// return max as well as min.
	/// </summary>
	public static float Range (float min, float max) => min + (float)rng.NextDouble() * (max - min);

	public static Vector3 insideUnitSphere {
		get {
			Vector3 v;
			do {
				v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
			} while (v.magnitude > 1);
			return v;
		}
	}
}
}
