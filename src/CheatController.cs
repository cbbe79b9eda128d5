/*
 * Counts taps through AddTouch and, once the count reaches TouchNeeded, resets it and either
 * erases every PlayerPrefs key plus the inventory when Clear is set, or sets pearls to 9999 and
 * gold to 999999 and saves.
 */
using UnityEngine;

public class CheatController : MonoBehaviour
{

	public int TouchNeeded;
	public int CurrentTouch;
	public bool Clear;
	
	void Start ()
	{
		CurrentTouch = 0;
	}

	public void AddTouch()
	{
		CurrentTouch++;
		if (CurrentTouch >= TouchNeeded)
		{
			ApplyCheat();
		}
	}

	public void ApplyCheat()
	{
		CurrentTouch = 0;
		if (Clear)
		{
			MissionsController.FinishMission("Trapaça ativada: CLEAR!");
			SoundController.PlaySfx("skin_vampire");
			
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
			InventoryManager.Instance.ClearAndSave();
		}
		else
		{
			MissionsController.FinishMission("Trapaça ativada: MONEY!");
			SoundController.PlaySfx("shop");
			InventoryManager.Instance.Pearl = 9999;
			InventoryManager.Instance.Gold = 999999;
			InventoryManager.Instance.SaveInfo();
		}
	}
}
