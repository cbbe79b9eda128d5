/*
 * Drives the settings panel. It opens and closes the panel with the shared modal flag, mirrors
 * SoundController's volumes and mute flags into sliders and toggles, and writes user changes back.
 * It toggles a saved performance mode that switches off the water displacement effect, the
 * background particles, the god rays and the trail particles. It also swaps the Facebook button
 * sprite between log-in and log-out according to FacebookLogin's state.
 */
using Facebook;
using UnityEngine;
using UnityEngine.UI;

public class MenuConfigController : MonoBehaviour
{
	public Slider SfxSlider;
	public Slider BmgSlider;
	public Toggle SfxMute;
	public Toggle BmgMute;
	public Text PerformanceOption;
	
	public Image FacebookImage;
	public Sprite LoginFacebook;
	public Sprite LogoutFacebook;
	
	public bool Configuring;
	public bool PerformanceMode;
	
	public Animator WaterToggleAnimator;
	public AnimatedDisplacementEffect WaterEffect;
	public GameObject BackgroundParticle;
	public GameObject GodRays;
	public GameObject TrailParticle;

	public AnimatedItemsUIController UiController
	{
		get
		{
			return _uiController ?? (_uiController = GetComponent<AnimatedItemsUIController>());
		}
	}

	public Image BlackFilter
	{
		get
		{
			return _blackFilter ?? (_blackFilter = GetComponent<Image>());
		}
	}

	public void Show()
	{
		GameController.Instance.ModalOpen = true;
		SoundController.PlaySfx("confirm");
		Configuring = true;
		BlackFilter.enabled = true;
		UiController.ShowAnimated();
		
		// The IsOn bool is set before the Start trigger, so the toggle animation begins from the
		// saved state.
		WaterToggleAnimator.SetBool("IsOn", PerformanceMode);
		PerformanceOption.text = LanguageController.Instance.ActualLanguage.PerformanceOption;
		WaterToggleAnimator.SetTrigger("Start");
	}

	public void Hide(bool sound = true)
	{
		// Start calls Hide(false) to close the panel silently at load, without saving the sound
		// options.
		if (sound)
		{
			SoundController.PlaySfx("cancel");
			SoundController.SaveOptions();
		}
		GameController.Instance.ModalOpen = false;
		Configuring = false;
		BlackFilter.enabled = false;
		UiController.HideNormal();
	}

	public void ChangeSfxVolume()
	{
		if (SoundController.Instance == null)
		{
			return;
		}
		// Update forces the slider to 0 while SFX is muted, and returning here keeps that 0 from
		// becoming the stored volume.
		if (SoundController.Instance.MutedSfx)
		{
			return;
		}

		SoundController.Instance.SfxVolume = SfxSlider.value;
	}

	public void MuteSfx()
	{
		if (SoundController.Instance == null)
		{
			return;
		}

		SoundController.Instance.MutedSfx = SfxMute.isOn;
	}

	public void MuteBmg()
	{
		if (SoundController.Instance == null)
		{
			return;
		}

		SoundController.Instance.MutedBmg = BmgMute.isOn;
	}
	
	public void ChangeBmgVolume()
	{
		if (SoundController.Instance == null)
		{
			return;
		}
		// Same guard as the SFX slider: a muted slider held at 0 must not overwrite BmgVolume.
		if (SoundController.Instance.MutedBmg)
		{
			return;
		}
		SoundController.Instance.BmgVolume = BmgSlider.value;
	}

	public void ToggleWaterEffect()
	{
		// Enabling performance mode first asks for confirmation using the localized
		// PerformanceModal texts, while disabling it applies at once.
		if (!PerformanceMode)
		{
			LanguageModal modal = LanguageController.Instance.ActualLanguage.PerformanceModal;
			AlertController.Instance.
				SetTitle(modal.Title).
				SetBody(modal.Body).
				SetConfirmButton(modal.Confirm, ChangePerformanceMode).
				SetCancelButton(modal.Cancel).
				Show();
		}
		else
		{
			ChangePerformanceMode();
		}
	}

	void ChangePerformanceMode()
	{
		PerformanceMode = !PerformanceMode;
		SoundController.PlaySfx(!PerformanceMode ? "cancel" : "confirm");
		UpdatePerformanceItems();
		// Saved as 1 or 0 under performance_mode. Start reads any other value, or a missing key,
		// as off.
		PlayerPrefs.SetInt("performance_mode", !PerformanceMode ? 0 : 1);
		PlayerPrefs.Save();
	}
	
	private void UpdatePerformanceItems()
	{
		WaterToggleAnimator.SetBool("IsOn", PerformanceMode);
		WaterEffect.enabled = !PerformanceMode;
		BackgroundParticle.SetActive(!PerformanceMode);
		GodRays.SetActive(!PerformanceMode);
		TrailParticle.SetActive(!PerformanceMode);
	}
	
	void Start ()
	{
		Hide(false);
		PerformanceMode = PlayerPrefs.HasKey("performance_mode") && PlayerPrefs.GetInt("performance_mode") == 1;
		UpdatePerformanceItems();
		
		if (SoundController.Instance == null)
		{
			return;
		}

		// The sliders and toggles start from the current SoundController values. Without a
		// SoundController they keep their inspector values.
		SfxSlider.value = SoundController.Instance.SfxVolume;
		SfxMute.isOn = SoundController.Instance.MutedSfx;
		BmgSlider.value = SoundController.Instance.BmgVolume;
		BmgMute.isOn = SoundController.Instance.MutedBmg;
	}

	void Update ()
	{
		// Runs only while the panel is open and re-syncs each slider every frame: muted channels
		// lock at 0, and the others follow the stored volume.
		if (SoundController.Instance == null || !Configuring)
		{
			return;
		}

		if (SoundController.Instance.MutedBmg)
		{
			BmgSlider.interactable = false;
			BmgSlider.value = 0f;
		}
		else
		{
			BmgSlider.interactable = true;
			BmgSlider.value = SoundController.Instance.BmgVolume;
		}

		if (SoundController.Instance.MutedSfx)
		{
			SfxSlider.interactable = false;
			SfxSlider.value = 0f;
		}
		else
		{
			SfxSlider.interactable = true;
			SfxSlider.value = SoundController.Instance.SfxVolume;
		}
	}

	public void PlayEffect()
	{
		SoundController.PlaySfx("swim");
	}

	public void UpdateFacebookButton(bool logged)
	{
		// When logged in, the button shows the log-out sprite, since it then offers to log out.
		FacebookImage.sprite = !logged ? LoginFacebook : LogoutFacebook;
	}

	public void OpenFacebook()
	{
		Application.OpenURL("https://www.facebook.com/sukafuteam");
	}
	
	public void SwitchLogin()
	{
		if (FacebookLogin.IsLoggedIn)
		{
			FacebookLogin.LogOut();
			OnLogout();
		}
		else
		{
			// OnLogin receives the result and shows the log-out sprite only when the login
			// succeeded.
			FacebookLogin.LogIn(OnLogin);
		}
	}

	public void OnLogin(bool success)
	{
		FacebookImage.sprite = !success ? LoginFacebook : LogoutFacebook;
	}

	public void OnLogout()
	{
		FacebookImage.sprite = LoginFacebook;
	}

	public void OnDestroy()
	{
	}

	/// <summary>
	/// Caches for the lazy UiController and BlackFilter getters.
	/// </summary>
	private AnimatedItemsUIController _uiController;
	private Image _blackFilter;
}
