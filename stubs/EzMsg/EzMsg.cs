// Stands in for the Ez.Msg messaging package: calls interface methods on an object's components.
using System;
using UnityEngine;

namespace Ez.Msg;

public static class EzMsg
{
	// Calls action on every component of go that implements T.
	public static void Send<T>(this GameObject go, Action<T> action)
	{
		foreach (var c in go.GetComponents<T>()) action(c);
	}

	// The answer of the first component of go that implements T, or fallback when there is none.
	public static R Request<T, R>(this GameObject go, Func<T, R> request, R fallback)
	{
		var c = go.GetComponent<T>();
		return c != null ? request(c) : fallback;
	}
}
