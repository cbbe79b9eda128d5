// Stands in for UnityEngine's Coroutine and WaitForSeconds.
using System.Collections;

namespace UnityEngine;

// A running coroutine; Engine steps it once a frame when it is due.
public sealed class Coroutine
{
	internal readonly MonoBehaviour owner;
	internal readonly IEnumerator routine;
	internal bool done;
	internal int frame;
	internal double until;

	internal Coroutine(MonoBehaviour owner, IEnumerator routine)
	{
		this.owner = owner;
		this.routine = routine;
	}
}

public sealed class WaitForSeconds
{
	internal readonly float seconds;

	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
