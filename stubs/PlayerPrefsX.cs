// Stand-in for the PlayerPrefsX array prefs script: bool, float and int arrays kept in
// PlayerPrefs as comma-separated strings (bools as 1 and 0).
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool[] GetBoolArray(string key)
	{
		string[] parts = GetParts(key);
		bool[] values = new bool[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			values[i] = parts[i] == "1";
		}
		return values;
	}

	public static void SetBoolArray(string key, bool[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			parts[i] = values[i] ? "1" : "0";
		}
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}

	public static float[] GetFloatArray(string key)
	{
		string[] parts = GetParts(key);
		float[] values = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
		}
		return values;
	}

	public static void SetFloatArray(string key, float[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
		}
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}

	public static int[] GetIntArray(string key)
	{
		string[] parts = GetParts(key);
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			values[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
		}
		return values;
	}

	public static void SetIntArray(string key, int[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
		}
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}

	/// <summary>
	/// The stored entries; a missing key or an empty string gives none.
	/// </summary>
	static string[] GetParts(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return new string[0];
		}

		string stored = PlayerPrefs.GetString(key);
		if (string.IsNullOrEmpty(stored))
		{
			return new string[0];
		}

		return stored.Split(',');
	}
}
