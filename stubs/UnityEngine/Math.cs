// Stand-in for the Unity engine: vectors, rotation, colour and the maths the scripts call.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Equality here is exact, field by field as in any record struct, and this holds for Vector3
	/// and Color too; Unity's == on vectors and colours counts values closer than about 1e-5 as
	/// equal.
	/// </summary>
	public record struct Vector2(float x, float y)
	{
		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 up => new Vector2(0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y);
		public Vector2 normalized => magnitude == 0 ? this : this * (1 / magnitude);
		public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static Vector2 MoveTowards(Vector2 a, Vector2 b, float d) => Vector3.MoveTowards(a, b, d);
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		public override string ToString() => $"({x}, {y})";
	}

	public record struct Vector3(float x, float y, float z)
	{
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

		/// <summary>Steps from a toward b by at most d, and returns b itself once it is within reach.</summary>
		public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d)
		{
			Vector3 v = b - a;
			float m = v.magnitude;
			return m <= d ? b : a + v * (d / m);
		}
	}

	/// <summary>A rotation, kept as its Euler angles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public record struct Color(float r, float g, float b, float a = 1);

	public static class Mathf
	{
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
		public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
		public static int FloorToInt(float f) => (int)MathF.Floor(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
