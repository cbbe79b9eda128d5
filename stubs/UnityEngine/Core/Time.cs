// Stands in for UnityEngine.Time: the frame's length and the time since the start, set by Engine.Frame.
namespace UnityEngine;

public static class Time
{
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
}
