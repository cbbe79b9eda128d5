/*
 * Runs a daily login reward. Awake restores the claim streak and the last claim date from
 * PlayerPrefs, and restarts the streak when a day was skipped or a finished week ended yesterday.
 * Show opens the panel, and Update then either offers the claim or counts down to midnight.
 * GetReward grants the prize for the current streak position, advances the streak and saves it,
 * then refreshes the RewardItem check marks and clears the menu button's notification.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardController : MonoBehaviour
{
	public int DaysSequence;
	public DateTime LastDay;
	public DateTime NextDay;
	public TimeSpan Offset;
	public RewardItem[] Rewards;
	public bool Showing;
	
	private AnimatedItemsUIController _uiController;
	public AnimatedItemsUIController UiController
	{
		get
		{
			return _uiController ?? (_uiController = GetComponent<AnimatedItemsUIController>());
		}
	}

	private Image _blackFilter;
	public Image BlackFilter
	{
		get
		{
			return _blackFilter ?? (_blackFilter = GetComponent<Image>());
		}
	}
	
	public Button RewardButton;
	public Text RewardText;
	
	public int Day;
	public int Month;
	public int Year;

	public RewardButtonController RewardNotification;

	void Awake()
	{
		CalculateTomorrow();
		LoadInfo();
		// Days counts whole days from the stored date to midnight today, so a last claim two or
		// more days ago, or a stored date in the future, restarts the streak.
		if ((DateTime.Today-LastDay).Days > 1 || (DateTime.Today-LastDay).Days < 0)
		{
			Clear();
		}

		// A seventh claim leaves DaysSequence at 7. If that claim was made yesterday, the week is
		// complete and today starts again at the first reward.
		if (LastDay == DateTime.Today.AddDays(-1) && DaysSequence >= 7)
		{
			DaysSequence = 0;
			SaveInfo();
		}
	}

	void CalculateTomorrow()
	{
		DateTime today = DateTime.Today;
		NextDay = today.AddDays(1);
	}

	public void FirstShow()
	{
		// Today's reward was already claimed, so the panel is not opened automatically.
		if (DateTime.Today == LastDay)
		{
			return;
		}
		Show();
	}
	
	public void Show()
	{
		GameController.Instance.ModalOpen = true;
		CalculateOffset();
		UpdateRewards();
		SoundController.PlaySfx("botao_daily");
		BlackFilter.enabled = true;
		UiController.ShowAnimated();
		Showing = true;
	}

	void Update()
	{
		if (!Showing)
		{
			return;
		}

		// Any LastDay before today means today's reward is still unclaimed. Otherwise the button
		// is disabled and shows the time left until NextDay.
		if (LastDay < DateTime.Today)
		{
			RewardText.text = LanguageController.Instance.ActualLanguage.Claim;
			RewardButton.enabled = true;
		}
		else
		{
			CalculateOffset();
			// At 21:15:30, NextDay minus now is 2:44:30, which shows as 02:44:30.
			RewardText.text = String.Format("{0:00}:{1:00}:{2:00}", Offset.Hours, Offset.Minutes, Offset.Seconds);
			RewardButton.enabled = false;
		}
	}

	public void Hide()
	{
		GameController.Instance.ModalOpen = false;
		Showing = false;
		BlackFilter.enabled = false;
		UiController.HideNormal();
		SoundController.PlaySfx("cancel");
	}

	void CalculateOffset()
	{
		Offset = NextDay.Subtract(DateTime.Now);
	}

	public void GetReward()
	{
		// Streak positions 0 to 6 each grant a fixed prize and save the inventory. Any other value
		// grants nothing but still advances the streak and saves below.
		switch (DaysSequence)
		{
			case 0:
				InventoryManager.Instance.Gold += 30;
				InventoryManager.Instance.SaveInfo();
				SoundController.PlaySfx("coins");
				break;
			case 1:
				InventoryManager.Instance.GreenPotion += 2;
				InventoryManager.Instance.SaveInfo();
				SoundController.PlaySfx("green_potion");
				break;
			case 2:
				InventoryManager.Instance.Gold += 100;
				InventoryManager.Instance.SaveInfo();
				SoundController.PlaySfx("coins");
				break;
			case 3:
				InventoryManager.Instance.Shield += 3;
				InventoryManager.Instance.SaveInfo();
				SoundController.PlaySfx("blue_potion");
				break;
			case 4:
				InventoryManager.Instance.Pearl += 15;
				InventoryManager.Instance.SaveInfo();
				SoundController.PlaySfx("coins");
				break;
			case 5:
				InventoryManager.Instance.YellowPotion += 3;
				InventoryManager.Instance.SaveInfo();
				SoundController.PlaySfx("yellow_potion");
				break;
			case 6:
				InventoryManager.Instance.Gold += 500;
				InventoryManager.Instance.YellowPotion += 3;
				InventoryManager.Instance.GreenPotion += 3;
				InventoryManager.Instance.Shield += 3;
				InventoryManager.Instance.Pearl += 20;
				InventoryManager.Instance.SaveInfo();
				SoundController.PlaySfx("coins");
				break;
		}
		RewardNotification.ClearNotification();
		// Advancing the streak and stamping today makes Update switch to the countdown and ticks
		// the next check mark. SaveInfo then persists both values.
		DaysSequence++;
		LastDay = DateTime.Today;
		UpdateRewards();
		CalculateTomorrow();
		SaveInfo();
	}

	public void UpdateRewards()
	{
		foreach (RewardItem reward in Rewards)
		{
			reward.UpdateGet(DaysSequence);
		}
	}

	[ContextMenu("Save Info")]
	public void SaveInfo()
	{
		PlayerPrefs.SetInt("days_sequence", DaysSequence);
		// ToBinary keeps the DateTime Kind along with the ticks, and LoadInfo reverses it with
		// FromBinary.
		string lastDay = LastDay.ToBinary().ToString();
		PlayerPrefs.SetString("last_day", lastDay);
		PlayerPrefs.Save();
	}

	[ContextMenu("Clear Days")]
	public void Clear()
	{
		DaysSequence = 0;
		// Setting yesterday as the last day leaves today's claim open and passes Awake's gap test.
		LastDay = DateTime.Today.AddDays(-1);
		SaveInfo();
	}

	[ContextMenu("Load Info")]
	public void LoadInfo()
	{
		DaysSequence = !PlayerPrefs.HasKey("days_sequence") ? 0 : PlayerPrefs.GetInt("days_sequence");
		if (!PlayerPrefs.HasKey("last_day"))
		{
			LastDay = DateTime.Today.AddDays(-1);
		}
		else
		{
			string binary = PlayerPrefs.GetString("last_day");
			// A stored string that is not an integer makes Convert.ToInt64 throw here.
			long binaryLong = Convert.ToInt64(binary);
			LastDay = DateTime.FromBinary(binaryLong);
		}
	}

	[ContextMenu("Test Date")]
	public void TestDate()
	{
		// The inspector's Day, Month and Year must form a valid date, or the DateTime constructor
		// throws.
		LastDay = new DateTime(Year, Month, Day);
		SaveInfo();
	}
}
