// Stands in for UnityEngine.Mathf: float maths in the engine's terms.
using System;

namespace UnityEngine;

public static class Mathf
{
	public const float Infinity = float.PositiveInfinity;
	public const float Rad2Deg = 180f / MathF.PI;
	public const float Deg2Rad = MathF.PI / 180f;

	public static float Abs(float f) => MathF.Abs(f);
	public static float Max(float a, float b) => a > b ? a : b;
	public static int Max(int a, int b) => a > b ? a : b;
	public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
	public static float Clamp01(float v) => Clamp(v, 0f, 1f);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float InverseLerp(float a, float b, float v) => a != b ? Clamp01((v - a) / (b - a)) : 0f;
	public static float Pow(float f, float p) => MathF.Pow(f, p);
	public static float Cos(float f) => MathF.Cos(f);
	public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}
