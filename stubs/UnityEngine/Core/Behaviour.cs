// Stands in for UnityEngine.Behaviour: a component that can be enabled and gets the lifecycle messages.
namespace UnityEngine;

public class Behaviour : Component
{
	internal bool _enabled = true;
	// Awake called, Start called, OnEnable delivered (no OnDisable since), waiting for the scene build to end.
	internal bool awoken, started, live, pendingWake;

	public bool enabled
	{
		get => _enabled;
		set
		{
			if (_enabled == value) return;
			_enabled = value;
			Engine.Refresh(this);
		}
	}
}
