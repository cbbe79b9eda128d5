/*
 * At start, fills the Text on the same object with the current language's string for the chosen
 * Field. Without a Text component it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslatableTextController : MonoBehaviour
{
	public TranslatableTextOption Field;

	void Start ()
	{
		Text thisText = GetComponent<Text>();
		if (thisText == null)
		{
			return;
		}

		switch (Field)
		{
			case TranslatableTextOption.Shop:
				// LanguageController.Instance must already be set when this Start runs.
				thisText.text = LanguageController.Instance.ActualLanguage.Shop;
				break;
			case TranslatableTextOption.Exit:
				thisText.text = LanguageController.Instance.ActualLanguage.Exit;
				break;
			case TranslatableTextOption.NewRecord:
				thisText.text = LanguageController.Instance.ActualLanguage.NewRecord;
				break;
			case TranslatableTextOption.Equip:
				thisText.text = LanguageController.Instance.ActualLanguage.Equip;
				break;
			case TranslatableTextOption.Equipped:
				thisText.text = LanguageController.Instance.ActualLanguage.Equipped;
				break;
			case TranslatableTextOption.Complete:
				thisText.text = LanguageController.Instance.ActualLanguage.Completed;
				break;
			// Any Field value without a case here shows the fixed text "Not found" instead of a
			// translation.
			default:
				thisText.text = "Not found";
				break;
		}
	}
}
