using System;
using UnityEngine;

/// <summary>
/// PlayerPrefs read and write with defaults, and small helpers shared by the menus.
/// A bool is kept as the int 1 or 0, a long as its decimal text. The save flag writes the
/// prefs to disk at once; without it the write waits for the next save.
/// </summary>
public static class CommonUtil
{
    public static int GetDataInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static bool GetDataBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    public static float GetDataFloat(string key, float defaultValue)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static long GetDataLong(string key, long defaultValue)
    {
        long value;
        return long.TryParse(PlayerPrefs.GetString(key, ""), out value) ? value : defaultValue;
    }

    public static string GetDataString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetDataInt(string key, int value, bool isSave = true)
    {
        PlayerPrefs.SetInt(key, value);
        if (isSave) PlayerPrefs.Save();
    }

    public static void SetDataBool(string key, bool value, bool isSave = true)
    {
        SetDataInt(key, value ? 1 : 0, isSave);
    }

    public static void SetDataFloat(string key, float value, bool isSave = true)
    {
        PlayerPrefs.SetFloat(key, value);
        if (isSave) PlayerPrefs.Save();
    }

    public static void SetDataLong(string key, long value, bool isSave = true)
    {
        SetDataString(key, value.ToString(), isSave);
    }

    public static void SetDataString(string key, string value, bool isSave = true)
    {
        PlayerPrefs.SetString(key, value);
        if (isSave) PlayerPrefs.Save();
    }
}
