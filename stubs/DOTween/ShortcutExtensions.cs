// Stands in for DOTween's extension methods: settings and DO* shortcuts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public static class ShortcutExtensions
{
	/// <summary>
	/// This stub ignores overshoot, unlike DOTween, which uses it to shape the Back and elastic
	/// eases.
	/// </summary>
	public static T SetEase<T>(this T t, Ease ease, float overshoot = 0f) where T : Tween { t.ease = ease; return t; }
	public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
	public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	public static void DOKill(this Component target) => DOTween.Kill(target);

	private static Tweener To(object target, float duration, Func<Action<float>> begin)
		=> DOTween.Add(new Tweener(target, duration, begin));

	// Exactly b at the end (p == 1).
	private static float L(float a, float b, float p) => p == 1f ? b : a + (b - a) * p;
	private static Vector3 L(Vector3 a, Vector3 b, float p) => new Vector3(L(a.x, b.x, p), L(a.y, b.y, p), L(a.z, b.z, p));
	private static float Turn(float a, float b) => a + ((b - a) % 360f + 540f) % 360f - 180f;

	public static Tweener DOScale(this Transform t, Vector3 end, float duration)
		=> To(t, duration, () => { var a = t.localScale; return p => t.localScale = L(a, end, p); });

	// Each axis turns the short way.
	public static Tweener DORotate(this Transform t, Vector3 end, float duration) => To(t, duration, () =>
	{
		Vector3 a = t.rotation.eulerAngles, b = new Vector3(Turn(a.x, end.x), Turn(a.y, end.y), Turn(a.z, end.z));
		return p => { var v = p == 1f ? end : L(a, b, p); t.rotation = Quaternion.Euler(v.x, v.y, v.z); };
	});

	public static Tweener DOMoveX(this Transform t, float end, float duration) => To(t, duration, () =>
	{
		var a = t.position.x;
		return p => t.position = new Vector3(L(a, end, p), t.position.y, t.position.z);
	});

	// Swings around the start scale, ending there.
	public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		=> To(t, duration, () =>
		{
			var a = t.localScale;
			// This stub ignores elasticity, unlike DOTween, where it sets how far the swing goes
			// back past the start.
			return p => t.localScale = p == 1f ? a : a + punch * (MathF.Sin(p * MathF.PI * vibrato) * (1f - p));
		}).SetEase(Ease.Linear);

	public static Tweener DOFillAmount(this Image i, float end, float duration)
		=> To(i, duration, () => { var a = i.fillAmount; return p => i.fillAmount = L(a, end, p); });

	public static Tweener DOColor(this Graphic g, Color end, float duration) => To(g, duration, () =>
	{
		var a = g.color;
		return p => g.color = new Color(L(a.r, end.r, p), L(a.g, end.g, p), L(a.b, end.b, p), L(a.a, end.a, p));
	});

	public static Tweener DOText(this Text text, string end, float duration, bool richText = true, ScrambleMode scramble = 0)
		=> To(text, duration, () => p =>
		{
			var n = p == 1f ? end.Length : (int)(end.Length * Math.Clamp(p, 0f, 0.99f));
			// This stub fills the rest of the text with one repeated digit and ignores richText.
			// DOTween instead uses random numerals and handles rich-text tags.
			text.text = end.Substring(0, n) + (scramble == 0 ? "" : new string((char)('0' + n % 10), end.Length - n));
		}).SetEase(Ease.Linear);

	public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float duration)
		=> To(t, duration, () => { Vector3 a = t.anchoredPosition; return p => t.anchoredPosition = L(a, end, p); });

	public static Tweener DOAnchorPosX(this RectTransform t, float end, float duration) => To(t, duration, () =>
	{
		var a = t.anchoredPosition.x;
		return p => t.anchoredPosition = new Vector2(L(a, end, p), t.anchoredPosition.y);
	});
}
