// Stands in for UnityEngine's Application, SystemLanguage, QualitySettings and Screen.
using System;

namespace UnityEngine;

public enum SystemLanguage { English, Portuguese, Spanish }

public static class Application
{
	public static int targetFrameRate { get; set; } = -1;

	// From $LANG: pt... is Portuguese, es... Spanish, anything else English.
	public static SystemLanguage systemLanguage
	{
		get
		{
			var lang = Environment.GetEnvironmentVariable("LANG") ?? "";
			if (lang.StartsWith("pt", StringComparison.OrdinalIgnoreCase)) return SystemLanguage.Portuguese;
			return lang.StartsWith("es", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Spanish : SystemLanguage.English;
		}
	}

	// No browser here: the address is printed.
	public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
}

public static class QualitySettings
{
	public static int vSyncCount { get; set; }
}

public static class Screen
{
	public static int width => 1080;
	public static int height => 1920;
}
