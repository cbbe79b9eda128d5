// Stands in for UnityEngine's renderers and Sprite: they keep state, nothing is drawn.
namespace UnityEngine;

public class Renderer : Component
{
	public bool enabled = true;
}

public class SpriteRenderer : Renderer
{
	public Sprite sprite;
}

public class MeshRenderer : Renderer { }

public class LineRenderer : Renderer
{
	[SerializeField] private Vector3[] _points = new Vector3[2];

	public int positionCount { get => _points.Length; set => System.Array.Resize(ref _points, value); }
	public Vector3 GetPosition(int i) => _points[i];
	public void SetPosition(int i, Vector3 p) => _points[i] = p;
}

public class Sprite : Object
{
	public Sprite(string name = null) { this.name = name; }
}
