/*
 * Holds the player's account state and fills it from server JSON that uses short keys. A
 * UserAllInfo component registers itself as the static instance in Awake, and allInfo exposes its
 * UserAllDatas. JObjToUser copies top-level values and hands nested sections to each data class's
 * UDic, and those use the shared Replace overloads; a key that is absent or empty leaves its field
 * at the current or default value. Short keys are scoped to their object, so a14 means isLock in
 * motors, seasons and levels alike.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

[Serializable]
public class UserAllInfo : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; until the component has awoken it is null.
    /// </summary>
    public static UserAllInfo ins;
    public static SCHelper sc = new SCHelper();
    public string json;
    public UserAllDatas _userAllInfo = new UserAllDatas();

    /// <summary>
    /// Reading or writing allInfo before Awake throws NullReferenceException because ins is still
    /// null.
    /// </summary>
    static public UserAllDatas allInfo
    {
        get { return ins._userAllInfo; }
        set { ins._userAllInfo = value; }
    }
    /// <summary>
    /// Assigned on each Awake, so when there are several components the last one to wake wins.
    /// </summary>
    void Awake() { ins = this; }
}

//==================================================================================================
[Serializable]
public class UserAllDatas
{
    /// <summary>
    /// username and allStarCount have no key in JObjToUser, so a load leaves them as they were.
    /// </summary>
    public string username = string.Empty;
    public string nickname = string.Empty;
    public int iconID;
    public int gold;
    public int diamond;
    public int allStarCount;
    public int loginCount;
    public int getrwdyear;
    public int getrwdweek;
    public int getrwdday;
    public float exe;
    public long lastGoldLotteryTime;
    public long lastDiamondLotteryTime;

    /// <summary>
    /// The dictionaries are created at construction, so they exist before the first load fills
    /// them.
    /// </summary>
    public Dictionary<int, PropDatas> propDatas = new Dictionary<int, PropDatas>();
    public Dictionary<int, WeaponDatas> weaponDatas = new Dictionary<int, WeaponDatas>();
    public Dictionary<int, MotorDatas> motorDatas = new Dictionary<int, MotorDatas>();
    public Dictionary<int, SeasonDatas> seasonDatas = new Dictionary<int, SeasonDatas>();
    public Dictionary<int, MissionDatas> missionDatas = new Dictionary<int, MissionDatas>();
    public SettingDatas settingDatas = new SettingDatas();
    public MissionCount missionCount = new MissionCount();

    /// <summary>
    /// JsonIgnore keeps these session and view fields out of Json.NET serialization of this object;
    /// JObjToUser doesn't set them either.
    /// </summary>
    [JsonIgnore]
    public int seasonShowIndex;
    [JsonIgnore]
    public int weaponShowIndex;
    [JsonIgnore]
    public int motorShowIndex;
    [JsonIgnore]
    public string loginTime = string.Empty;
    [JsonIgnore]
    public string currentSystemTime = string.Empty;
    [JsonIgnore]
    public int loginYear;
    [JsonIgnore]
    public int loginWeekOfYear;
    [JsonIgnore]
    public int loginDayOfWeek;
    [JsonIgnore]
    public string account;
    [JsonIgnore]
    public string password;

    // Initialize Object
    public void JObjToUser(JObject json)
    {
        // A null response only logs and returns, leaving every field as it was.
        if (json == null)
        {
            Debug.Log("Error: server return is null");
            return;
        }
        // Each Replace writes only when the key is present and non-empty, so a partial response
        // updates just the fields it contains.
        Replace(json["nickname"], ref nickname);
        Replace(json["a0"], ref gold);
        Replace(json["a1"], ref diamond);
        Replace(json["a3"], ref loginCount);
        Replace(json["a4"], ref getrwdyear);
        Replace(json["a5"], ref getrwdweek);
        Replace(json["a6"], ref getrwdday);
        Replace(json["a40"], ref iconID);
        Replace(json["a41"], ref exe);
        Replace(json["t1"], ref lastGoldLotteryTime);
        Replace(json["t2"], ref lastDiamondLotteryTime);
        // Dictionary sections go to ConvertHelper.UDic by ref, with their element type as the
        // generic argument.
        ConvertHelper.UDic<PropDatas>(json["a7"], ref propDatas);
        ConvertHelper.UDic<WeaponDatas>(json["a10"], ref weaponDatas);
        ConvertHelper.UDic<MotorDatas>(json["a13"], ref motorDatas);
        ConvertHelper.UDic<SeasonDatas>(json["a20"], ref seasonDatas);
        ConvertHelper.UDic<MissionDatas>(json["a28"], ref missionDatas);
        // The as cast turns a missing or non-object a32 into null, which SettingDatas.UDic and
        // MissionCount.UDic check for and ignore.
        settingDatas.UDic(json["a32"] as JObject);
        missionCount.UDic(json["a43"] as JObject);
    }

    /// <summary>
    /// The overloads share one rule: skip when NotNull fails, otherwise convert with Json.NET's
    /// explicit operator, which throws if the token can't convert to the target type.
    /// </summary>
    public static void Replace(JToken token, ref long value)
    {
        if (NotNull(token))
        {
            value = (long)token;
        }
    }
    public static void Replace(JToken token, ref int value)
    {
        if (NotNull(token))
        {
            value = (int)token;
        }
    }
    public static void Replace(JToken token, ref string value)
    {
        if (NotNull(token))
        {
            value = (string)token;
        }
    }
    public static void Replace(JToken token, ref bool value)
    {
        if (NotNull(token))
        {
            value = (bool)token;
        }
    }
    public static void Replace(JToken token, ref float value)
    {
        if (NotNull(token))
        {
            value = (float)token;
        }
    }
    /// <summary>
    /// The integer is cast to MissionState with no range check, so 2 becomes (MissionState)2 even
    /// if no member has that value.
    /// </summary>
    public static void Replace(JToken token, ref MissionState state)
    {
        if (NotNull(token))
        {
            state = (MissionState)(int)token;
        }
    }
    /// <summary>
    /// Empty text counts as absent: a token whose string form is empty, such as "", is skipped, so
    /// the field keeps its value.
    /// </summary>
    public static bool NotNull(JToken token)
    {
        return token != null && !string.IsNullOrEmpty(token.ToString());
    }
}
//==================================================================================================
[Serializable]
public class PropDatas : IUDic
{
    public int propCount;
    /// <summary>
    /// Stays true unless a9 is supplied, because Replace leaves fields untouched when their key is
    /// missing.
    /// </summary>
    public bool isFree = true;
    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a8"], ref propCount);
        UserAllDatas.Replace(json["a9"], ref isFree);
    }
}
//==================================================================================================
[Serializable]
public class WeaponDatas : IUDic
{
    /// <summary>
    /// weaponCount and isForever come from a11 and a12 inside each weapon entry; isForever stays
    /// false when a12 is absent.
    /// </summary>
    public int weaponCount;
    public Boolean isForever = false;
    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a11"], ref weaponCount);
        UserAllDatas.Replace(json["a12"], ref isForever);
    }
}
//==================================================================================================
[Serializable]
public class MotorDatas : IUDic
{
    public Boolean isLock = true;
    public Boolean isHired = false;
    public Boolean isHandsel = false;
    public int hiredTimes;
    /// <summary>
    /// Keyed by int like the other dictionaries; the a18 section is passed to ConvertHelper.UDic to
    /// fill it.
    /// </summary>
    public Dictionary<int, MotorUnitsDatas> motorUnits = new Dictionary<int, MotorUnitsDatas>();
    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a14"], ref isLock);
        UserAllDatas.Replace(json["a15"], ref isHired);
        UserAllDatas.Replace(json["a16"], ref isHandsel);
        UserAllDatas.Replace(json["a17"], ref hiredTimes);
        ConvertHelper.UDic<MotorUnitsDatas>(json["a18"], ref motorUnits);
    }
}
//==================================================================================================
[Serializable]
public class MotorUnitsDatas : IUDic
{
    /// <summary>
    /// Only a19 is read; a missing key keeps grade 0.
    /// </summary>
    public int unitGrade = 0;
    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a19"], ref unitGrade);
    }
}
//==================================================================================================
[Serializable]
public class SeasonDatas : IUDic
{
    public int starCount;
    public Boolean isLock = true;
    public Dictionary<int, LevelDatas> levelDatas = new Dictionary<int, LevelDatas>();
    public void UDic(JObject json)
    {
        // a14 and a21 are the same keys that MotorDatas and LevelDatas use, read here within the
        // season's own object.
        UserAllDatas.Replace(json["a14"], ref isLock);
        UserAllDatas.Replace(json["a21"], ref starCount);
        ConvertHelper.UDic<LevelDatas>(json["a22"], ref levelDatas);
    }
}
//==================================================================================================
[Serializable]
public class LevelDatas : IUDic
{
    /// <summary>
    /// recordTime uses the float overload, so the a24 token is converted through Json.NET's float
    /// operator.
    /// </summary>
    public int playerRank;
    public float recordTime;
    public int starCount;
    public Boolean isLock = true;
    public Boolean isNew = true;
    /// <summary>
    /// Third level of nesting: seasons hold levels under a22, which hold tasks under a26.
    /// </summary>
    public Dictionary<int, TaskDatas> tasks = new Dictionary<int, TaskDatas>();
    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a23"], ref playerRank);
        UserAllDatas.Replace(json["a24"], ref recordTime);
        UserAllDatas.Replace(json["a21"], ref starCount);
        UserAllDatas.Replace(json["a14"], ref isLock);
        UserAllDatas.Replace(json["a25"], ref isNew);
        ConvertHelper.UDic<TaskDatas>(json["a26"], ref tasks);
    }
}
//==================================================================================================
[Serializable]
public class TaskDatas : IUDic
{
    /// <summary>
    /// A missing a27 leaves isFinished false.
    /// </summary>
    public Boolean isFinished = false;
    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a27"], ref isFinished);
    }
}
//==================================================================================================
[Serializable]
public class MissionDatas : IUDic
{
    public int missionLevel;
    public int exeCount;
    public MissionState state;
    public void UDic(JObject json)
    {
        UserAllDatas.Replace(json["a29"], ref missionLevel);
        UserAllDatas.Replace(json["a30"], ref exeCount);
        // Uses the MissionState overload; a29 to a31 match the keys that A28.ToPatch writes.
        UserAllDatas.Replace(json["a31"], ref state);
    }
}
//==================================================================================================
[Serializable]
public class SettingDatas : IUDic
{
    public bool isNeedMenuGuide = false;
    public bool isNeedUpdateGuide = false;

    public bool hasGetGuideReward = false;
    public bool hasBuyFirstSpree = false;
    public bool hasRechargeDiamond = false;

    public bool isUpdateTipsee = false;

    public bool isFirstTimeStart = false;
    public bool isFirstIntoGame = false;
    public void UDic(JObject json)
    {
        // With no section, all eight flags keep their false defaults or their earlier values.
        if (json != null)
        {
            UserAllDatas.Replace(json["a33"], ref isNeedMenuGuide);
            // Logs the value after Replace, which is either the received flag or the unchanged
            // earlier one.
            Debug.Log("isNeed Menu Guide : " + isNeedMenuGuide);
            UserAllDatas.Replace(json["a34"], ref isNeedUpdateGuide);
            UserAllDatas.Replace(json["a35"], ref hasGetGuideReward);
            UserAllDatas.Replace(json["a36"], ref hasBuyFirstSpree);
            UserAllDatas.Replace(json["a37"], ref isUpdateTipsee);
            UserAllDatas.Replace(json["a38"], ref isFirstTimeStart);
            UserAllDatas.Replace(json["a39"], ref isFirstIntoGame);
            UserAllDatas.Replace(json["a42"], ref hasRechargeDiamond);
        }
    }
}

//==================================================================================================

[Serializable]
public class MissionCount : IUDic
{
    public int passLevelCount;
    public int dailyPassLevelCount;
    public int updateMotorCount;
    public int coinGetCount;
    public int dailyCoinGetCount;
    public int rollerCount;
    public int dailyRollerCount;
    public int spiralCount;
    public int dailySpiralCount;
    public int knockedCount;
    public int dailyKnockedCount;
    public int buyPropCount;
    public int dailyBuyPropCount;
    public void UDic(JObject json)
    {
        // As in SettingDatas, a missing a43 section leaves all thirteen counters unchanged.
        if (json != null)
        {
            // Keys a44 to a56 line up with A43's fields and with the keys its ToPatch writes.
            UserAllDatas.Replace(json["a44"], ref passLevelCount);
            UserAllDatas.Replace(json["a45"], ref dailyPassLevelCount);
            UserAllDatas.Replace(json["a46"], ref updateMotorCount);
            UserAllDatas.Replace(json["a47"], ref coinGetCount);
            UserAllDatas.Replace(json["a48"], ref dailyCoinGetCount);
            UserAllDatas.Replace(json["a49"], ref rollerCount);
            UserAllDatas.Replace(json["a50"], ref dailyRollerCount);
            UserAllDatas.Replace(json["a51"], ref spiralCount);
            UserAllDatas.Replace(json["a52"], ref dailySpiralCount);
            UserAllDatas.Replace(json["a53"], ref knockedCount);
            UserAllDatas.Replace(json["a54"], ref dailyKnockedCount);
            UserAllDatas.Replace(json["a55"], ref buyPropCount);
            UserAllDatas.Replace(json["a56"], ref dailyBuyPropCount);
        }
    }
}
