/*
 * Keeps one inventory that lasts across scenes. The first instance records the inspector values as
 * defaults and then loads each saved PlayerPrefs value over them; any later copy is destroyed.
 * Changes stay in memory until SaveInfo writes all seven values.
 */
using UnityEngine;

/// <summary>
/// The player's goods, kept in PlayerPrefs. The scene's values stand where nothing is saved yet,
/// and ClearAndSave puts them back.
/// </summary>
public class InventoryManager : MonoBehaviour
{
	public static InventoryManager Instance;

	public int Gold;
	public int Pearl;
	public int GreenPotion;
	public int YellowPotion;
	public int Shield;
	public int Stamina;
	public string Skin;

	private int[] _startValues;
	private string _startSkin;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
			// This is captured before LoadInfo overwrites the fields, so ClearAndSave goes back to
			// the scene's values rather than the saved ones. The order here matches indices 0 to 5
			// as they are read back there.
			_startValues = new[] { Gold, Pearl, GreenPotion, YellowPotion, Shield, Stamina };
			_startSkin = Skin;
			LoadInfo();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void LoadInfo()
	{
		Gold = Load("gold", Gold);
		Pearl = Load("pearl", Pearl);
		GreenPotion = Load("green_potion", GreenPotion);
		YellowPotion = Load("yellow_potion", YellowPotion);
		Shield = Load("shield", Shield);
		Stamina = Load("stamina", Stamina);
		Skin = PlayerPrefs.HasKey("skin") ? PlayerPrefs.GetString("skin") : Skin;
	}

	public void SaveInfo()
	{
		PlayerPrefs.SetInt("gold", Gold);
		PlayerPrefs.SetInt("pearl", Pearl);
		PlayerPrefs.SetInt("green_potion", GreenPotion);
		PlayerPrefs.SetInt("yellow_potion", YellowPotion);
		PlayerPrefs.SetInt("shield", Shield);
		PlayerPrefs.SetInt("stamina", Stamina);
		PlayerPrefs.SetString("skin", Skin);
		PlayerPrefs.Save();
	}

	public void ClearAndSave()
	{
		Gold = _startValues[0];
		Pearl = _startValues[1];
		GreenPotion = _startValues[2];
		YellowPotion = _startValues[3];
		Shield = _startValues[4];
		Stamina = _startValues[5];
		Skin = _startSkin;
		SaveInfo();
	}

	private static int Load(string key, int value)
	{
		// A key that was never saved gives the field's current value. For example, a scene Gold of
		// 100 with no "gold" key stays 100.
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : value;
	}
}
