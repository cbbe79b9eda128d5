// Stands in for UnityEngine.UI: graphics and controls that keep state and fire their events.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Graphic : Behaviour
{
	public Color color = Color.white;
}

public class Image : Graphic
{
	public Sprite sprite;
	public float fillAmount = 1f;
}

public class Text : Graphic
{
	public string text = "";
}

public class Selectable : Behaviour
{
	public bool interactable = true;
}

public class Button : Selectable
{
	public UnityEvent onClick = new UnityEvent();
}

// value stays within 0..1; setting it fires onValueChanged only on a change.
public class Slider : Selectable
{
	[SerializeField] private float _value;
	public UnityEvent<float> onValueChanged = new UnityEvent<float>();

	public float value
	{
		get => _value;
		set { var v = System.Math.Clamp(value, 0f, 1f); if (v != _value) { _value = v; onValueChanged.Invoke(v); } }
	}
}

public class Toggle : Selectable
{
	[SerializeField] private bool _isOn;
	public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

	public bool isOn
	{
		get => _isOn;
		set { if (value != _isOn) { _isOn = value; onValueChanged.Invoke(value); } }
	}
}
