// Stands in for UnityEngine.Physics2D: moves bodies, reports new contacts, casts rays.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct RaycastHit2D
{
	public Collider2D collider;
}

public class Collision2D
{
	public GameObject gameObject;
}

public static class Physics2D
{
	public static Vector2 gravity = new Vector2(0f, -9.81f);
	private static HashSet<long> _touching = new HashSet<long>();

	// World centre and radius r, or half sizes hx, hy (axis-aligned box).
	private struct Shape { public float x, y, r, hx, hy; public bool round; }

	/// <summary>
	/// Rotation is ignored here, so a box stays axis-aligned, unlike Unity's colliders, which turn
	/// with their transform.
	/// </summary>
	private static Shape ShapeOf(Collider2D c)
	{
		float sx = 1f, sy = 1f;
		for (var t = c.transform; t != null; t = t.parent) { sx *= t.localScale.x; sy *= t.localScale.y; }
		sx = Math.Abs(sx); sy = Math.Abs(sy);
		var p = c.transform.position;
		var s = new Shape { x = p.x + c.offset.x * sx, y = p.y + c.offset.y * sy };
		if (c is CircleCollider2D cc) { s.round = true; s.r = cc.radius * Math.Max(sx, sy); }
		else if (c is BoxCollider2D b) { s.hx = b.size.x * sx / 2f; s.hy = b.size.y * sy / 2f; }
		return s;
	}

	private static bool Overlap(Shape a, Shape b)
	{
		if (!a.round && b.round) (a, b) = (b, a);
		if (!a.round) return Math.Abs(a.x - b.x) < a.hx + b.hx && Math.Abs(a.y - b.y) < a.hy + b.hy;
		float dx = a.x - Math.Clamp(a.x, b.x - b.hx, b.x + b.hx), dy = a.y - Math.Clamp(a.y, b.y - b.hy, b.y + b.hy);
		return dx * dx + dy * dy < (a.r + b.r) * (a.r + b.r);
	}

	private static List<Collider2D> Live() => new List<Collider2D>(Object.FindObjectsOfType<Collider2D>())
		.FindAll(c => c.enabled && c.gameObject.activeInHierarchy && !c.IsDoomed && !c.gameObject.IsDoomed);

	// The Rigidbody2D on the collider's object or the nearest parent.
	private static Rigidbody2D Body(Collider2D c)
	{
		for (var t = c.transform; t != null; t = t.parent)
			if (t.GetComponent<Rigidbody2D>() is Rigidbody2D b) return b;
		return null;
	}

	/// <summary>
	/// Unlike Unity, bodies are only moved and never pushed apart, and only the Enter messages are
	/// sent, never Stay or Exit.
	/// </summary>
	internal static void Step(float dt)
	{
		foreach (var b in Object.FindObjectsOfType<Rigidbody2D>())
		{
			if (b.isKinematic) continue;
			b.velocity = (b.velocity + gravity * (b.gravityScale * dt)) * (1f / (1f + b.drag * dt));
			var p = b.transform.position;
			b.transform.position = new Vector3(p.x + b.velocity.x * dt, p.y + b.velocity.y * dt, p.z);
		}
		var all = Live();
		var shapes = all.ConvertAll(ShapeOf);
		var bodies = all.ConvertAll(Body);
		var now = new HashSet<long>();
		var started = new List<(Collider2D, Collider2D)>();
		for (var i = 0; i < all.Count; i++)
			for (var j = i + 1; j < all.Count; j++)
			{
				long key = (long)Math.Min(all[i].Id, all[j].Id) << 32 | (uint)Math.Max(all[i].Id, all[j].Id);
				if (all[i].gameObject != all[j].gameObject && bodies[i] != bodies[j] && Overlap(shapes[i], shapes[j])
					&& now.Add(key) && !_touching.Contains(key)) started.Add((all[i], all[j]));
			}
		_touching = now;
		foreach (var (a, b) in started)
		{
			if (a.gameObject.IsDoomed || b.gameObject.IsDoomed) continue;
			Tell(a, b, a.isTrigger || b.isTrigger);
			Tell(b, a, a.isTrigger || b.isTrigger);
		}
	}

	private static void Tell(Collider2D to, Collider2D other, bool trigger)
	{
		if (to.IsDoomed || to.gameObject.IsDoomed) return;
		if (trigger) to.gameObject.SendMessage("OnTriggerEnter2D", other);
		else to.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
	}

	internal static void ResetState() => _touching = new HashSet<long>();

	// Nearest collider on layerMask that the segment meets; a zero direction tests the origin alone.
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
	{
		// Only collider is filled in, unlike Unity's hit, which also gives point, normal and
		// distance.
		var hit = new RaycastHit2D();
		float len = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y), best = float.PositiveInfinity;
		if (len == 0f) { len = 1f; distance = 0f; }
		foreach (var c in Live())
		{
			var t = (layerMask & 1 << c.gameObject.layer) == 0 ? -1f
				: Enter(ShapeOf(c), origin.x, origin.y, direction.x / len, direction.y / len, distance);
			if (t >= 0f && t < best) { hit.collider = c; best = t; }
		}
		return hit;
	}

	// Distance along the ray to where it enters the shape (0 from inside), or -1.
	private static float Enter(Shape s, float ox, float oy, float dx, float dy, float max)
	{
		float mx = ox - s.x, my = oy - s.y, lo = 0f, hi = max;
		if (!s.round) return Slab(mx, dx, s.hx, ref lo, ref hi) && Slab(my, dy, s.hy, ref lo, ref hi) ? lo : -1f;
		float c = mx * mx + my * my - s.r * s.r, b = mx * dx + my * dy, t = -b - MathF.Sqrt(Math.Max(0f, b * b - c));
		return c <= 0f ? 0f : b * b >= c && t >= 0f && t <= max ? t : -1f;
	}

	private static bool Slab(float m, float d, float h, ref float lo, ref float hi)
	{
		if (d == 0f) return Math.Abs(m) <= h;
		float t1 = (-h - m) / d, t2 = (h - m) / d;
		lo = Math.Max(lo, Math.Min(t1, t2));
		hi = Math.Min(hi, Math.Max(t1, t2));
		return lo <= hi;
	}
}
