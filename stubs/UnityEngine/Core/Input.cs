// Stands in for UnityEngine's Input, Touch and TouchPhase; the host sets the state before a frame.
namespace UnityEngine;

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
	public int fingerId;
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input
{
	private static bool _pressed, _wasPressed;
	private static Touch[] _touches = new Touch[0];

	public static Vector3 mousePosition { get; private set; }
	public static int touchCount => _touches.Length;

	public static bool GetMouseButton(int button) => button == 0 && _pressed;
	// Down and Up hold for the one frame in which the pressed state changed.
	public static bool GetMouseButtonDown(int button) => button == 0 && _pressed && !_wasPressed;
	public static bool GetMouseButtonUp(int button) => button == 0 && !_pressed && _wasPressed;
	public static Touch GetTouch(int index) => _touches[index];

	// Stand-in, the host's side: the mouse (left button) for the next frame.
	public static void SetMouse(Vector3 position, bool pressed)
	{
		mousePosition = position;
		_pressed = pressed;
	}

	// Stand-in, the host's side: the touches for the next frame.
	public static void SetTouches(params Touch[] touches) => _touches = touches;

	// After a frame an ended or canceled touch goes; the others stay where they are.
	internal static void EndFrame()
	{
		_wasPressed = _pressed;
		_touches = System.Array.FindAll(_touches, t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		for (var i = 0; i < _touches.Length; i++)
		{
			_touches[i].phase = TouchPhase.Stationary;
		}
	}

	internal static void Reset()
	{
		mousePosition = Vector3.zero;
		_pressed = _wasPressed = false;
		_touches = new Touch[0];
	}
}
