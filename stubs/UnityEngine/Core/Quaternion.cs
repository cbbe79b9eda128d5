// Stands in for UnityEngine.Quaternion: rotations, with Euler angles applied z, then x, then y.
using System;

namespace UnityEngine;

public struct Quaternion
{
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

	public static Quaternion Euler(float x, float y, float z) => About(y, 0, 1, 0) * About(x, 1, 0, 0) * About(z, 0, 0, 1);

	private static Quaternion About(float degrees, float ax, float ay, float az)
	{
		var h = degrees * Mathf.Deg2Rad / 2f;
		var s = MathF.Sin(h);
		return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(h));
	}

	// Each angle in 0..360.
	public Vector3 eulerAngles
	{
		// Only a getter exists here, while Unity's eulerAngles can also be set.
		get
		{
			var sx = Math.Clamp(-2f * (y * z - w * x), -1f, 1f);
			float ay, az;
			if (MathF.Abs(sx) < 0.99999f)
			{
				ay = MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
				az = MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
			}
			else
			{
				az = 0f;
				ay = MathF.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
			}
			return new Vector3(Wrap(MathF.Asin(sx)), Wrap(ay), Wrap(az));
		}
	}

	private static float Wrap(float radians)
	{
		var d = radians * Mathf.Rad2Deg % 360f;
		if (d < 0f) d += 360f;
		return d >= 360f ? 0f : d;
	}

	/// <summary>
	/// Returns the conjugate, which is the inverse only for a unit quaternion; Unity's
	/// Quaternion.Inverse is public, this one is internal.
	/// </summary>
	internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		float tx = 2f * (q.y * v.z - q.z * v.y), ty = 2f * (q.z * v.x - q.x * v.z), tz = 2f * (q.x * v.y - q.y * v.x);
		return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
	}
}
