/*
 * Ripples a LineRenderer sideways by setting each point's x to a cosine wave, phase-shifted one
 * radian per point index.
 */
using UnityEngine;

public class AnchorLineController : MonoBehaviour
{
	public LineRenderer Line;
	public float Amplitude = 0.5f;
	public float Frequency = -10f;
	public bool KeepLast;

	void Update () {
		// Point 0, and the last point when KeepLast is set, stay fixed.
		for (var i = 1; i < (!KeepLast ? Line.positionCount : Line.positionCount - 1); i++)
		{
			var delta = Mathf.Cos(Time.time * Frequency + i) * Amplitude;

			var initial = Line.GetPosition(i);
			initial.x = delta;
			Line.SetPosition(i, initial);
		}
	}
}
