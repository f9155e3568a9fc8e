// Stand-in for the PlayerPrefsX array prefs script: bool, float and int arrays kept in
// PlayerPrefs as comma-separated strings (bools as 1 and 0); a missing key gives an empty array.
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool[] GetBoolArray(string key)
	{
		return Get(key, s => s == "1");
	}

	public static void SetBoolArray(string key, bool[] values)
	{
		Set(key, values, v => v ? "1" : "0");
	}

	public static float[] GetFloatArray(string key)
	{
		return Get(key, s => float.Parse(s, CultureInfo.InvariantCulture));
	}

	public static void SetFloatArray(string key, float[] values)
	{
		Set(key, values, v => v.ToString(CultureInfo.InvariantCulture));
	}

	public static int[] GetIntArray(string key)
	{
		return Get(key, s => int.Parse(s, CultureInfo.InvariantCulture));
	}

	public static void SetIntArray(string key, int[] values)
	{
		Set(key, values, v => v.ToString(CultureInfo.InvariantCulture));
	}

	static T[] Get<T>(string key, System.Func<string, T> parse)
	{
		string stored = PlayerPrefs.GetString(key, "");
		return stored == "" ? new T[0] : System.Array.ConvertAll(stored.Split(','), s => parse(s));
	}

	static void Set<T>(string key, T[] values, System.Func<T, string> format)
	{
		PlayerPrefs.SetString(key, string.Join(",", System.Array.ConvertAll(values, v => format(v))));
	}
}
