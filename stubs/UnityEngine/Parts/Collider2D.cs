// Stands in for UnityEngine's 2D colliders: circles and axis-aligned boxes.
namespace UnityEngine;

public abstract class Collider2D : Behaviour
{
	public bool isTrigger;
	public Vector2 offset;
	internal readonly int Id = ++_count;
	private static int _count;
}

public class CircleCollider2D : Collider2D
{
	public float radius = 0.5f;
}

public class BoxCollider2D : Collider2D
{
	public Vector2 size = new Vector2(1f, 1f);
}
