// Stands in for UnityEngine.PlayerPrefs: settings kept in a JSON file, read at first use, written by Save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public static class PlayerPrefs
{
	internal sealed class Store
	{
		public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
		public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
		public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
	}

	private static Store _store;

	// $PLAYERPREFS_FILE, else playerprefs.json in the working directory.
	private static string FilePath
	{
		get { var p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); return string.IsNullOrEmpty(p) ? "playerprefs.json" : p; }
	}

	private static Store S
	{
		get
		{
			if (_store != null) return _store;
			return _store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
		}
	}

	public static void SetInt(string key, int value) { Remove(key); S.Int[key] = value; }
	public static void SetFloat(string key, float value) { Remove(key); S.Float[key] = value; }
	public static void SetString(string key, string value) { Remove(key); S.String[key] = value; }
	public static int GetInt(string key, int defaultValue = 0) => S.Int.TryGetValue(key, out var v) ? v : defaultValue;
	public static float GetFloat(string key, float defaultValue = 0f) => S.Float.TryGetValue(key, out var v) ? v : defaultValue;
	public static string GetString(string key, string defaultValue = "") => S.String.TryGetValue(key, out var v) ? v : defaultValue;
	public static bool HasKey(string key) => S.Int.ContainsKey(key) || S.Float.ContainsKey(key) || S.String.ContainsKey(key);
	public static void DeleteAll() => _store = new Store();
	/// <summary>
	/// Only Save writes the file, while Unity also writes preferences to disk on its own when the
	/// application quits, which nothing here does.
	/// </summary>
	public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(S));

	private static void Remove(string key)
	{
		S.Int.Remove(key);
		S.Float.Remove(key);
		S.String.Remove(key);
	}

	// The next use reads the file again.
	internal static void Forget() => _store = null;
}
