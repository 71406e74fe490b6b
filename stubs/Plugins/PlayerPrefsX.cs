// Stand-in for the PlayerPrefsX helper: bools and int/bool arrays kept in PlayerPrefs as text.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); return true; }
    public static bool GetBool(string name) { return PlayerPrefs.GetInt(name) == 1; }
    public static bool GetBool(string name, bool defaultValue) { return PlayerPrefs.HasKey(name) ? GetBool(name) : defaultValue; }

    public static bool SetIntArray(string key, int[] intArray)
    {
        // Kept as comma-separated decimal text, where the PlayerPrefsX helper stores arrays as
        // Base64-encoded bytes.
        PlayerPrefs.SetString(key, string.Join(",", intArray));
        return true;
    }
    public static int[] GetIntArray(string key)
    {
        string s = PlayerPrefs.GetString(key);
        return s == string.Empty ? new int[0] : s.Split(',').Select(int.Parse).ToArray();
    }

    public static bool SetBoolArray(string key, bool[] boolArray)
    {
        PlayerPrefs.SetString(key, string.Concat(boolArray.Select(b => b ? '1' : '0')));
        return true;
    }
    public static bool[] GetBoolArray(string key)
    {
        return PlayerPrefs.GetString(key).Select(c => c == '1').ToArray();
    }
}
