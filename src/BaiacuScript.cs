/*
 * Cycles a sprite between a small untagged state and an expanded state tagged Enemy. The first
 * expansion comes after DelayTime plus SmallTime. After that it stays big for BigTime and small
 * for SmallTime, with the timer frozen while paused.
 */
using DG.Tweening;
using UnityEngine;

public class BaiacuScript : MonoBehaviour
{
	public Sprite Small, Big;
	public float DelayTime, SmallTime, BigTime;
	private float _actualTime;
	public bool Expanded;
	public Vector3 InitialScale;
	public string SmallTag, BigTag;
	public SpriteRenderer SpriteRenderer
	{
		get { return _renderer ?? (_renderer = GetComponent<SpriteRenderer>()); }
	}

	private SpriteRenderer _renderer;

	void Start () {
		InitialScale = transform.localScale;
		_actualTime = DelayTime + SmallTime;
		Expanded = false;
		gameObject.tag = "Untagged";
	}
	
	void Update () {
		if (GameController.Instance.Paused)
			return;
		if (Expanded)
		{
			_actualTime -= Time.deltaTime;
			if (_actualTime <= 0)
				Shrink();
		}
		else
		{
			_actualTime -= Time.deltaTime;
			if (_actualTime <= 0)
				Expand();
		}
	}
	
	private void Expand()
	{
		gameObject.tag = "Enemy";
		_actualTime = BigTime;
		SpriteRenderer.sprite = Big;
		// Snaps to half size before the elastic tween to double size over one second.
		transform.localScale = Vector3.one * 0.5f;
		Expanded = true;
		transform.DOScale(Vector3.one * 2f, 1f).SetEase(Ease.OutElastic);
	}
	
	public void Shrink()
	{
		Expanded = false;
		_actualTime = SmallTime;
		SpriteRenderer.sprite = Small;
		transform.localScale = Vector3.one * 2;
		// The Enemy tag is kept until the half-second shrink tween ends.
		transform.DOScale(InitialScale, 0.5f).OnComplete(() => gameObject.tag = "Untagged");
	}
}
