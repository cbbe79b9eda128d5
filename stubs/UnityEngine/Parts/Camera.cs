// Stands in for UnityEngine.Camera: an orthographic view that maps screen pixels to the world.
namespace UnityEngine;

public class Camera : Behaviour
{
	public float orthographicSize = 5f;
	public RenderTexture targetTexture;

	// The first enabled camera on an active object tagged MainCamera.
	public static Camera main
	{
		get
		{
			foreach (var c in FindObjectsOfType<Camera>())
				if (c.enabled && c.CompareTag("MainCamera")) return c;
			return null;
		}
	}

	public Vector3 ScreenToWorldPoint(Vector3 p)
	{
		float w = Screen.width, h = Screen.height, s = orthographicSize;
		var c = transform.position;
		return new Vector3(c.x + (2f * p.x / w - 1f) * s * w / h, c.y + (2f * p.y / h - 1f) * s, c.z + p.z);
	}
}
