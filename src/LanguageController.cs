/*
 * Keeps one scene-persistent instance whose ActualLanguage comes from the first OptionWrapper
 * entry matching the device's system language. With no match, the inspector-assigned
 * ActualLanguage stays. Later copies destroy themselves.
 */
using System;
using UnityEngine;

public class LanguageController : MonoBehaviour
{
	public static LanguageController Instance;
	public LanguageOption ActualLanguage;
	public LanguageOptionWrapper[] OptionWrapper;

	void Awake ()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
			SystemLanguage language = Application.systemLanguage;
			foreach (var option in OptionWrapper)
			{
				if (option.Language == language)
				{
					ActualLanguage = option.Option;
					break;
				}
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}
}

[Serializable]
public class LanguageOptionWrapper
{
	public SystemLanguage Language;
	public LanguageOption Option;
}
