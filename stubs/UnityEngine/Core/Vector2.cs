// Stands in for UnityEngine.Vector2: a 2D point or direction.
using System;

namespace UnityEngine;

public struct Vector2
{
	public float x, y;

	public Vector2(float x, float y) { this.x = x; this.y = y; }

	public static Vector2 zero => new Vector2(0f, 0f);
	public static Vector2 up => new Vector2(0f, 1f);

	public float magnitude => MathF.Sqrt(x * x + y * y);
	public Vector2 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }

	public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
	// Equal when closer than about 1e-5, as the engine compares vectors.
	public static bool operator ==(Vector2 a, Vector2 b) => ((Vector3)(a - b)).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

	public override bool Equals(object o) => o is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
	public override int GetHashCode() => HashCode.Combine(x, y);
}
