// Stands in for UnityEngine.Events: listeners added at run time (Instantiate does not copy them).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);

[Serializable]
public class UnityEvent
{
	private List<UnityAction> _calls;

	/// <summary>
	/// Unlike Unity's UnityEvent, this stub has no RemoveListener and no persistent listeners.
	/// </summary>
	public void AddListener(UnityAction call) => (_calls ??= new List<UnityAction>()).Add(call);
	public void Invoke() { foreach (var call in _calls?.ToArray() ?? new UnityAction[0]) call(); }
}

[Serializable]
public class UnityEvent<T0>
{
	private List<UnityAction<T0>> _calls;

	public void AddListener(UnityAction<T0> call) => (_calls ??= new List<UnityAction<T0>>()).Add(call);
	public void Invoke(T0 arg) { foreach (var call in _calls?.ToArray() ?? new UnityAction<T0>[0]) call(arg); }
}
