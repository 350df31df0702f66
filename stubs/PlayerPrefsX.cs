// Stand-in for PlayerPrefsX (the PlayerPrefs extension script): bools and bool arrays kept through UnityEngine.PlayerPrefs.
using UnityEngine;

public class PlayerPrefsX
{
	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key) == 1;
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}
		return GetBool(key);
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	/// <summary>
	/// A missing key gives an empty array.
	/// </summary>
	public static bool[] GetBoolArray(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return new bool[0];
		}
		string stored = PlayerPrefs.GetString(key);
		bool[] values = new bool[stored.Length];
		for (int i = 0; i < stored.Length; i++)
		{
			values[i] = stored[i] == '1';
		}
		return values;
	}

	/// <summary>
	/// An array of defaultSize filled with defaultValue; stored entries, when present, fill it up to that length.
	/// </summary>
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		bool[] values = new bool[defaultSize];
		for (int i = 0; i < defaultSize; i++)
		{
			values[i] = defaultValue;
		}
		bool[] stored = GetBoolArray(key);
		for (int i = 0; i < stored.Length && i < defaultSize; i++)
		{
			values[i] = stored[i];
		}
		return values;
	}

	/// <summary>
	/// Kept as a string of '0' and '1' characters.
	/// </summary>
	public static void SetBoolArray(string key, bool[] boolArray)
	{
		char[] chars = new char[boolArray.Length];
		for (int i = 0; i < boolArray.Length; i++)
		{
			chars[i] = boolArray[i] ? '1' : '0';
		}
		PlayerPrefs.SetString(key, new string(chars));
	}
}
