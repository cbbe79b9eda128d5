// Stands in for UnityEngine.MonoBehaviour: a game script, with coroutines.
using System.Collections;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
	// The first step runs at once; the rest after `yield return null` (next frame) or a WaitForSeconds.
	public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	public void StopAllCoroutines() => Engine.StopCoroutines(this);
	public static void print(object message) => Debug.Log(message);
}
