// Stands in for UnityEngine.Random: seeded random numbers.
namespace UnityEngine;

public static class Random
{
	private static System.Random _random = new System.Random();

	public static void InitState(int seed) => _random = new System.Random(seed);

	// min included, max excluded.
	public static int Range(int min, int max) => max > min ? _random.Next(min, max) : min;

	// Both ends included.
	public static float Range(float min, float max) => min + (max - min) * (float)(_random.Next(16777217) / 16777216.0);
}
