// Stands in for UnityEngine.Vector3: a 3D point, direction or scale.
using System;

namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3(0f, 0f, 0f);
	public static Vector3 one => new Vector3(1f, 1f, 1f);
	public static Vector3 up => new Vector3(0f, 1f, 0f);
	public static Vector3 right => new Vector3(1f, 0f, 0f);
	public static Vector3 forward => new Vector3(0f, 0f, 1f);

	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => MathF.Sqrt(sqrMagnitude);
	public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	// Equal when closer than about 1e-5, as the engine compares vectors.
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

	public override bool Equals(object o) => o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
	public override int GetHashCode() => HashCode.Combine(x, y, z);
}
