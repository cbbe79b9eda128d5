/*
 * Holds one language's UI strings as a ScriptableObject asset: labels, shop item titles and
 * descriptions, modal texts and mission texts. Templates are filled by FormatAmountText, which
 * puts a number at each underscore, and by FormatItemText, which puts an item title at each
 * ampersand. LanguageOptionJson is a serializable mirror of most fields. It can be built from an
 * asset and written back into one.
 */
using System;
using UnityEngine;

public class LanguageOption : ScriptableObject
{
	public string LanguageFileName;
	public string Claim;
	public string Shop;
	public string Exit;
	public string NewRecord;
	public string Equip;
	public string Equipped;
	public ShopOption GreenPotion;
	public ShopOption YellowPotion;
	public ShopOption Stamina;
	public ShopOption Shield;
	public ShopOption PlusGreenPotion;
	public ShopOption PlusYellowPotion;
	public ShopOption PlusShield;
	public ShopOption Gold1;
	public ShopOption Gold2;
	public ShopOption Gold3;
	public ShopOption Pearl1;
	public ShopOption Pearl2;
	public ShopOption Pearl3;
	public ShopOption Pearl4;
	
	public string PerformanceOption;
	public LanguageModal ContinuePearlModal;
	public LanguageModal NotEnoughMoneyModal;
	public LanguageModal NotEnoughEspaceModal;
	public LanguageModal PerformanceModal;
	public LanguageModal PurchaseSuccess;
	public LanguageModal PurchaseFailure;
	public LanguageModal FacebookConnectPearl;
	public LanguageModal FacebookError;
	public LanguageModal FacebookLogout;
	
	public string Completed;
	
	public string MissionGetCoins;
	public string MissionGetHeight;
	public string MissionAccumulateCoins;
	public string MissionAccumulateHeight;
	public string MissionSpendCoins;
	public string MissionNoCoins;
	public string MissionNoItems;
	public string MissionUseItems;

	/// <summary>
	/// Replaces every underscore, so FormatAmountText("Collect _ coins", 50) yields "Collect 50
	/// coins".
	/// </summary>
	public string FormatAmountText(string text, int amount)
	{
		return text.Replace("_", amount.ToString());
	}

	/// <summary>
	/// The cast accepts any integer. Only GreenPotion, YellowPotion and Shield have titles, and
	/// every other value inserts the "Item Type Not found" text.
	/// </summary>
	public string FormatItemText(string text, int itemIndex)
	{
		ItemType itemType = (ItemType) itemIndex;
		string itemText = "Item Type Not found";
		switch (itemType)
		{
			case ItemType.GreenPotion:
				itemText = GreenPotion.Title;
				break;
			case ItemType.YellowPotion:
				itemText = YellowPotion.Title;
				break;
			case ItemType.Shield:
				itemText = Shield.Title;
				break;
		}

		// Every ampersand is replaced, so a template with two of them gets the title twice.
		return text.Replace("&", itemText);
	}
}

/// <summary>
/// Title is the text that FormatItemText inserts for the potion and shield items.
/// </summary>
[Serializable]
public class ShopOption
{
	public string Title;
	public string Description;
}

/// <summary>
/// Texts for one alert; MenuConfigController passes these four to AlertController.
/// </summary>
[Serializable]
public class LanguageModal
{
	public string Title;
	public string Body;
	public string Confirm;
	public string Cancel;
}

/// <summary>
/// Mirrors every text field of LanguageOption except LanguageFileName, Completed and the eight
/// Mission strings, so neither the constructor nor LoadInfoTo carries those across.
/// </summary>
[Serializable]
public class LanguageOptionJson
{
	public string Claim;
	public string Shop;
	public string Exit;
	public string NewRecord;
	public string Equip;
	public string Equipped;
	public ShopOption GreenPotion;
	public ShopOption YellowPotion;
	public ShopOption Stamina;
	public ShopOption Shield;
	public ShopOption PlusGreenPotion;
	public ShopOption PlusYellowPotion;
	public ShopOption PlusShield;
	public ShopOption Gold1;
	public ShopOption Gold2;
	public ShopOption Gold3;
	public ShopOption Pearl1;
	public ShopOption Pearl2;
	public ShopOption Pearl3;
	public ShopOption Pearl4;
	
	public string PerformanceOption;
	public LanguageModal ContinuePearlModal;
	public LanguageModal NotEnoughMoneyModal;
	public LanguageModal NotEnoughEspaceModal;
	public LanguageModal PerformanceModal;
	public LanguageModal PurchaseSuccess;
	public LanguageModal PurchaseFailure;
	public LanguageModal FacebookConnectPearl;
	public LanguageModal FacebookError;
	public LanguageModal FacebookLogout;
	
	/// <summary>
	/// ShopOption and LanguageModal are classes, so the mirror and the asset refer to the same
	/// objects, and editing a Title through one changes it in the other.
	/// </summary>
	public LanguageOptionJson(LanguageOption data)
	{
		Claim = data.Claim;
		Shop = data.Shop;
		Exit = data.Exit;
		NewRecord = data.NewRecord;
		Equip = data.Equip;
		Equipped = data.Equipped;
		GreenPotion = data.GreenPotion;
		YellowPotion = data.YellowPotion;
		Stamina = data.Stamina;
		Shield = data.Shield;
		PlusGreenPotion = data.PlusGreenPotion;
		PlusYellowPotion = data.PlusYellowPotion;
		PlusShield = data.PlusShield;
		Gold1 = data.Gold1;
		Gold2 = data.Gold2;
		Gold3 = data.Gold3;
		Pearl1 = data.Pearl1;
		Pearl2 = data.Pearl2;
		Pearl3 = data.Pearl3;
		Pearl4 = data.Pearl4;
		PerformanceOption = data.PerformanceOption;
		ContinuePearlModal = data.ContinuePearlModal;
		NotEnoughMoneyModal = data.NotEnoughMoneyModal;
		NotEnoughEspaceModal = data.NotEnoughEspaceModal;
		PerformanceModal = data.PerformanceModal;
		PurchaseSuccess = data.PurchaseSuccess;
		PurchaseFailure = data.PurchaseFailure;
		FacebookConnectPearl = data.FacebookConnectPearl;
		FacebookError = data.FacebookError;
		FacebookLogout = data.FacebookLogout;
	}

	/// <summary>
	/// Overwrites the covered fields of option in place. Fields that are not mirrored keep their
	/// values, and null entries here replace the existing ones.
	/// </summary>
	public void LoadInfoTo(LanguageOption option)
	{
		option.Claim = Claim;
		option.Shop = Shop;
		option.Exit = Exit;
		option.NewRecord = NewRecord;
		option.Equip = Equip;
		option.Equipped = Equipped;
		option.GreenPotion = GreenPotion;
		option.YellowPotion = YellowPotion;
		option.Stamina = Stamina;
		option.Shield = Shield;
		option.PlusGreenPotion = PlusGreenPotion;
		option.PlusYellowPotion = PlusYellowPotion;
		option.PlusShield = PlusShield;
		option.Gold1 = Gold1;
		option.Gold2 = Gold2;
		option.Gold3 = Gold3;
		option.Pearl1 = Pearl1;
		option.Pearl2 = Pearl2;
		option.Pearl3 = Pearl3;
		option.Pearl4 = Pearl4;
		option.PerformanceOption = PerformanceOption;
		option.ContinuePearlModal = ContinuePearlModal;
		option.NotEnoughMoneyModal = NotEnoughMoneyModal;
		option.NotEnoughEspaceModal = NotEnoughEspaceModal;
		option.PerformanceModal = PerformanceModal;
		option.PurchaseSuccess = PurchaseSuccess;
		option.PurchaseFailure = PurchaseFailure;
		option.FacebookConnectPearl = FacebookConnectPearl;
		option.FacebookError = FacebookError;
		option.FacebookLogout = FacebookLogout;
	}
}
