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

    /// <summary>
    /// A race time in seconds as "mm:ss.ff".
    /// </summary>
    public static string GetFormatTime(float seconds)
    {
        int hundredths = Mathf.FloorToInt(seconds * 100);
        return string.Format("{0:00}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
    }

    /// <summary>
    /// An index drawn at random, each index as likely as its weight.
    /// </summary>
    public static int ChooseProbabilities(int[] probabilities)
    {
        int total = 0;
        foreach (int p in probabilities)
            total += p;
        int draw = UnityEngine.Random.Range(0, total);
        for (int i = 0; i < probabilities.Length; i++)
        {
            if (draw < probabilities[i])
                return i;
            draw -= probabilities[i];
        }
        return probabilities.Length - 1;
    }

    /// <summary>
    /// A day number (1 to 99) in Chinese numerals.
    /// </summary>
    public static string GetChineseNum(int num)
    {
        string digits = "零一二三四五六七八九";
        if (num < 10)
            return digits[num].ToString();
        return (num >= 20 ? digits[num / 10].ToString() : string.Empty) + "十" + (num % 10 > 0 ? digits[num % 10].ToString() : string.Empty);
    }

    public static bool IsIntArrayContain(int[] array, int value)
    {
        return Array.IndexOf(array, value) >= 0;
    }
}
