using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's confirmation modal. The setters return the controller so a call can chain them
/// before Show; its two buttons call Confirm and Cancel.
/// </summary>
public class AlertController : MonoBehaviour
{
	public static AlertController Instance;

	public Text TitleText;
	public Text BodyText;
	public Text ConfirmText;
	public Text CancelText;

	private Action _confirmAction;
	private bool _wasModalOpen;
	private AnimatedItemsUIController _uiController;
	private Image _blackFilter;

	private AnimatedItemsUIController UiController
	{
		get { return _uiController ?? (_uiController = GetComponent<AnimatedItemsUIController>()); }
	}

	private Image BlackFilter
	{
		get { return _blackFilter ?? (_blackFilter = GetComponent<Image>()); }
	}

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public AlertController SetTitle(string title)
	{
		TitleText.text = title;
		return this;
	}

	public AlertController SetBody(string body)
	{
		BodyText.text = body;
		return this;
	}

	public AlertController SetConfirmButton(string text, Action action)
	{
		ConfirmText.text = text;
		_confirmAction = action;
		return this;
	}

	public AlertController SetCancelButton(string text)
	{
		CancelText.text = text;
		return this;
	}

	/// <summary>
	/// Remembers whether a panel below was already modal, so closing the alert gives that back.
	/// </summary>
	public void Show()
	{
		_wasModalOpen = GameController.Instance.ModalOpen;
		GameController.Instance.ModalOpen = true;
		BlackFilter.enabled = true;
		UiController.ShowAnimated();
	}

	public void Confirm()
	{
		var action = _confirmAction;
		Hide();
		if (action != null)
		{
			action();
		}
	}

	public void Cancel()
	{
		SoundController.PlaySfx("cancel");
		Hide();
	}

	private void Hide()
	{
		_confirmAction = null;
		GameController.Instance.ModalOpen = _wasModalOpen;
		BlackFilter.enabled = false;
		UiController.HideNormal();
	}
}
