// Stands in for UnityEngine.Color: an RGBA colour with channels in 0..1.
namespace UnityEngine;

public struct Color
{
	public float r, g, b, a;

	public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static Color white => new Color(1f, 1f, 1f);
	public static Color gray => new Color(0.5f, 0.5f, 0.5f);
	public static Color red => new Color(1f, 0f, 0f);
	public static Color green => new Color(0f, 1f, 0f);
}
