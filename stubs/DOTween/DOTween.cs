// Stands in for DOTween (DG.Tweening): the live tweens, advanced by each engine frame.
using System;
using System.Collections.Generic;

namespace DG.Tweening;

public enum Ease { Unset, Linear, OutElastic, InOutElastic }

public enum ScrambleMode { None, Numerals }

public static class DOTween
{
	private static List<Tween> _tweens = new List<Tween>();

	public static Sequence Sequence() => Add(new Sequence());

	// Kills the tweens whose target is that object; their OnComplete runs only when they are completed first.
	public static void Kill(object target, bool complete = false)
	{
		foreach (var t in _tweens.ToArray())
		{
			if (!ReferenceEquals(t.target, target)) continue;
			if (complete && !t.dead) t.Run(float.PositiveInfinity);
			t.dead = true;
		}
	}

	internal static T Add<T>(T tween) where T : Tween { _tweens.Add(tween); return tween; }
	internal static void Remove(Tween tween) => _tweens.Remove(tween);

	// Tweens made during a step start on the next one.
	internal static void Step(float dt)
	{
		foreach (var t in _tweens.ToArray()) if (!t.dead) t.Run(dt);
		_tweens.RemoveAll(t => t.dead);
	}

	internal static void ResetState() => _tweens = new List<Tween>();

	// Eased progress for t in 0..1 (out-quadratic unless set).
	internal static float Eval(Ease ease, float t)
	{
		switch (ease)
		{
			case Ease.Linear: return t;
			case Ease.OutElastic: return t <= 0f || t >= 1f ? t : MathF.Pow(2f, -10f * t) * MathF.Sin((10f * t - 0.75f) * 2.0944f) + 1f;
			case Ease.InOutElastic: return t < 0.5f ? (1f - Eval(Ease.OutElastic, 1f - 2f * t)) / 2f : (1f + Eval(Ease.OutElastic, 2f * t - 1f)) / 2f;
			default: return 1f - (1f - t) * (1f - t);
		}
	}
}
