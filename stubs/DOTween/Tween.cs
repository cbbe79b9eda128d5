// Stands in for DOTween's Tween, Tweener and Sequence.
using System;
using System.Collections.Generic;

namespace DG.Tweening;

public delegate void TweenCallback();

public abstract class Tween
{
	internal object target;
	internal bool dead;
	internal Ease ease;
	internal TweenCallback onComplete;

	// Advances by dt; returns the time left over once finished, else -1.
	internal abstract float Run(float dt);

	protected float Done(float left)
	{
		dead = true;
		onComplete?.Invoke();
		return left;
	}
}

public class Tweener : Tween
{
	private readonly float _duration;
	private readonly Func<Action<float>> _begin;
	private Action<float> _set;
	private float _time;

	// begin reads the start value and gives the setter by eased progress.
	internal Tweener(object target, float duration, Func<Action<float>> begin)
	{
		this.target = target;
		_duration = duration;
		_begin = begin;
	}

	internal override float Run(float dt)
	{
		if (dead || target is UnityEngine.Object o && o == null) { dead = true; return -1f; }
		_set ??= _begin();
		if ((_time += dt) < _duration) { _set(DOTween.Eval(ease, _time / _duration)); return -1f; }
		_set(1f);
		return Done(_time - _duration);
	}
}

// Plays its tweens one after another.
public class Sequence : Tween
{
	private readonly List<Tween> _items = new List<Tween>();

	public Sequence Append(Tween tween)
	{
		DOTween.Remove(tween);
		_items.Add(tween);
		return this;
	}

	internal override float Run(float dt)
	{
		for (; _items.Count > 0; _items.RemoveAt(0))
			if ((dt = _items[0].Run(dt)) < 0f) { dead |= _items[0].dead; return -1f; }
		return dead ? -1f : Done(dt);
	}
}
