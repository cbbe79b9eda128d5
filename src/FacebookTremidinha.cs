/*
 * Periodically shakes the object with a DOTween sequence. After StartTime seconds, and then every
 * WaitTime seconds, it enlarges by 10%, wiggles through eight random z rotations, settles at zero
 * and shrinks back.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class FacebookTremidinha : MonoBehaviour
{
	public float StartTime;
	public float WaitTime = 2.5f;
	/// <summary>
	/// Coroutines stop when the object is disabled, so each enable starts the shake loop again,
	/// once a shake still running is completed back to the rest pose.
	/// </summary>
	private void OnEnable()
	{
		DOTween.Kill(gameObject, true);
		StartCoroutine(Tremidinha());
	}

	public IEnumerator Tremidinha()
	{
		yield return new WaitForSeconds(StartTime);
		while (true)
		{
			// The scale is read fresh on each loop. The sequence lasts eleven 0.1 s steps, or 1.1
			// s, so a WaitTime below that would capture a still-enlarged scale.
			Vector3 initialScale = transform.localScale;
			Sequence sequence = DOTween.Sequence();
			// Tagging the sequence with the GameObject lets DOTween.Kill in OnEnable find it and
			// complete it.
			sequence.SetTarget(gameObject);
			sequence.Append(transform.DOScale(initialScale * 1.1f, 0.1f));
			// Integer Random.Range excludes its maximum, so the angles alternate between 0..9 and
			// -10..-1 degrees.
			sequence.Append(transform.DORotate(new Vector3(0, 0, Random.Range(0, 10)), 0.1f));
			sequence.Append(transform.DORotate(new Vector3(0, 0, Random.Range(-10, 0)), 0.1f));
			sequence.Append(transform.DORotate(new Vector3(0, 0, Random.Range(0, 10)), 0.1f));
			sequence.Append(transform.DORotate(new Vector3(0, 0, Random.Range(-10, 0)), 0.1f));
			sequence.Append(transform.DORotate(new Vector3(0, 0, Random.Range(0, 10)), 0.1f));
			sequence.Append(transform.DORotate(new Vector3(0, 0, Random.Range(-10, 0)), 0.1f));
			sequence.Append(transform.DORotate(new Vector3(0, 0, Random.Range(0, 10)), 0.1f));
			sequence.Append(transform.DORotate(new Vector3(0, 0, Random.Range(-10, 0)), 0.1f));
			sequence.Append(transform.DORotate(new Vector3(0, 0, 0), 0.1f));
			sequence.Append(transform.DOScale(initialScale, 0.1f));
			yield return new WaitForSeconds(WaitTime);
		}
	}
}
