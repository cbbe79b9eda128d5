// Stands in for UnityEngine.Rigidbody2D: a body that Physics2D.Step moves (gravity, drag, velocity).
namespace UnityEngine;

public class Rigidbody2D : Component
{
	public Vector2 velocity;
	public bool isKinematic;
	public float gravityScale = 1f;
	public float drag;
}
