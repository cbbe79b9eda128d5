// Stands in for UnityEngine.RectTransform: a UI transform; anchoredPosition is the local x, y.
namespace UnityEngine;

public class RectTransform : Transform
{
	public Vector2 anchoredPosition
	{
		get => localPosition;
		set => localPosition = new Vector3(value.x, value.y, localPosition.z);
	}
}
