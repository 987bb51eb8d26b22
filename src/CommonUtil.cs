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

    // Reward type ids (shared with exchange codes, competitions and UIInfo.GetAwardTypeById): 0 gold, 1 diamond,
    // 2-7 the props below, 8-10 the weapons below, 11-20 a rental of the motors below.
    static readonly int[] rewardPropIndex = { 6, 1, 2, 3, 4, 5 };
    static readonly int[] rewardWeaponIndex = { 3, 2, 1 };
    static readonly int[] rewardMotorIndex = { 1, 2, 3, 4, 5, 6, 7, 8, 10, 11 };

    public static string getRewardByType(int type, int count)
    {
        return UI.UIInfo.GetAwardTypeById(type.ToString()) + " x" + count;
    }

    public static string getRewardSpriteName(int type, int count)
    {
        return UI.UIInfo.GetAwardIconById(type.ToString());
    }

    /// <summary>
    /// Gives the player count of a reward type, saved and posted as each kind is.
    /// </summary>
    public static void setLocalRewardByType(int type, int count)
    {
        if (type == 0)
            Interface.GoldChange(GameData.goldCount + count);
        else if (type == 1)
            Interface.DiamondChange(GameData.diamondCount + count);
        else if (type <= 7)
        {
            int prop = rewardPropIndex[type - 2];
            Interface.PropCountChange(prop, GameData.propDatas[prop].propCount + count);
        }
        else if (type <= 10)
        {
            int weapon = rewardWeaponIndex[type - 8];
            Interface.WeaponCountChange(weapon, GameData.weaponDatas[weapon].weaponCount + count);
        }
        else if (type <= 20)
        {
            int motor = rewardMotorIndex[type - 11];
            Interface.MotorHired(GameData.goldCount, motor, GameData.motorDatas[motor].hiredTimes + count);
        }
    }

    /// <summary>
    /// A competition's entry requirement: the player level it asks for, 0 for none.
    /// </summary>
    public static string getAccessPermissionBypermissionCode(int limits)
    {
        return limits <= 0 ? "无" : "Lv." + limits + "及以上";
    }

    public static string GetMotorNameByMotorId(int motorId)
    {
        return MotorShowController.instance.GetMotorDataFromBack(motorId).motorName;
    }
}
