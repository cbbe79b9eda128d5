// Stands in for UnityEngine.LayerMask: a bit per layer, usable as an int.
namespace UnityEngine;

public struct LayerMask
{
	private int _mask;

	public static implicit operator int(LayerMask mask) => mask._mask;
	public static implicit operator LayerMask(int mask) => new LayerMask { _mask = mask };
}
