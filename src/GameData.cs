/*
 * Holds the whole game's state as static fields. The static constructor runs Clear before any
 * first use, so the settings come from PlayerPrefs and everything else holds its empty value.
 * LoadDailyMissions fills dailyMissionDatas and keeps it in step with its own PlayerPrefs keys. It
 * needs UserAllInfo.allInfo to carry the login date.
 */
using UnityEngine;

/// <summary>
/// The live game state, shared by every scene. The settings start from the PlayerPrefs keys the option
/// buttons write; the player's progress is put in by LogoController.StartGame. Clear() resets it all.
/// </summary>
public static class GameData
{
    // Settings (PlayerPrefs keys of the same names)
    public static bool isMusicPaused;
    public static bool isEffectPaused;
    public static bool isShockOpened;
    public static bool isAutoAttack;
    public static bool isButtonMode;
    public static float sensitivityValue;
    public static int clickModeButtonTimes;

    // The player's progress (LogoController.StartGame puts it in from UserAllInfo)
    public static int goldCount;
    public static int diamondCount;
    public static int allStarCount;
    public static PropSaveData[] propDatas;
    public static MotorSaveData[] motorDatas;
    public static SeasonSaveData[] seasonDatas;
    public static WeaponSaveData[] weaponDatas;
    public static MissionSaveData[] missionDatas;
    public static DailyMissionSaveData[] dailyMissionDatas;
    public static bool isNeedMenuGuide;
    public static bool isNeedUpdateGuide;
    public static bool hasGetGuideReward;
    public static bool isUpdateTipSee;
    public static bool isFirstIntoGame;
    public static bool hasBuyFirstSpree;
    public static bool hasBuyBlessSpree;
    public static bool hasRechargeDiamond;

    public static readonly Color starGrayColor = new Color(0.55f, 0.55f, 0.55f, 1f);

    /// <summary>
    /// The currency icons' sprite names, indexed by CostType.
    /// </summary>
    public static readonly string[] costIconNames = { "Icon_UI_Gold", "Icon_UI_Gem", "Icon_UI_Yuan", "Icon_UI_Lottery", "" };

    /// <summary>
    /// The motor ids on promotion.
    /// </summary>
    public static int[] allPromoMotorId = new int[0];

    // Account and server
    public static bool isAutoLogin;
    public static bool IsNeedPost;
    public static int[] ServerConfigs;
    public static float[] LotteryServerConfigs;

    // Session state
    public static float timeOut = 5;
    public static bool isStartToPlay;
    public static LevelData selectedLevel;
    public static CompetitionDatas selectedComp;
    public static MotorData selectedMotor;
    public static PropSelectedInfo selectedProp;
    public static PropInfo randomProp;
    public static int randomPropIndex;
    public static int nowCompetitionRewardArrayPos;
    public static bool isShowMenuGuide;
    public static bool isPlayAnimation;
    public static bool isFromMotorView;
    public static bool isTryToBuyMotor;
    public static bool useMissileEnable;
    public static int weaponShowIndex;
    public static WeaponData selectedWeapon;
    public static MuityplayerInfo[] MuityplayerInfos;
    public static bool isInGuideScene;
    public static bool isShowDialog;
    public static bool isTurnLeft;
    public static bool isTurnRight;

    /// <summary>
    /// Runs on the first access to any member, so code reading a setting never sees the type's zero
    /// defaults.
    /// </summary>
    static GameData()
    {
        Clear();
    }

    /// <summary>
    /// Resets the live state; the settings are read again from PlayerPrefs.
    /// </summary>
    public static void Clear()
    {
        isMusicPaused = CommonUtil.GetDataBool("isMusicPaused", false);
        isEffectPaused = CommonUtil.GetDataBool("isEffectPaused", false);
        // Shock and auto-attack default to on when their key is absent; the other flags default to
        // off.
        isShockOpened = CommonUtil.GetDataBool("isShockOpened", true);
        isAutoAttack = CommonUtil.GetDataBool("isAutoAttack", true);
        isButtonMode = CommonUtil.GetDataBool("isButtonMode", false);
        sensitivityValue = CommonUtil.GetDataFloat("sensitivityValue", 0.5f);
        clickModeButtonTimes = CommonUtil.GetDataInt("clickModeButtonTimes", 0);

        goldCount = 0;
        diamondCount = 0;
        allStarCount = 0;
        propDatas = null;
        motorDatas = null;
        seasonDatas = null;
        weaponDatas = null;
        missionDatas = null;
        dailyMissionDatas = null;
        isNeedMenuGuide = isNeedUpdateGuide = hasGetGuideReward = isUpdateTipSee = isFirstIntoGame = false;
        hasBuyFirstSpree = hasBuyBlessSpree = hasRechargeDiamond = false;

        // Unlike the settings above, this flag is read from a key whose name differs from the
        // field's.
        isAutoLogin = CommonUtil.GetDataBool("UserAllDataAutoLogin", false);
        IsNeedPost = false;
        // Fresh zero-filled arrays (five ints, two floats), so readers can index them before any
        // server values arrive.
        ServerConfigs = new int[5];
        LotteryServerConfigs = new float[2];

        // timeOut, allPromoMotorId and the readonly fields are not reset here, so they keep any
        // value given to them since start-up.
        isStartToPlay = false;
        selectedLevel = null;
        selectedComp = null;
        selectedMotor = null;
        selectedProp = null;
        randomProp = null;
        // -1 lies outside any array index, so it marks that no random prop has been chosen.
        randomPropIndex = -1;
        nowCompetitionRewardArrayPos = 0;
        isShowMenuGuide = isPlayAnimation = isFromMotorView = isTryToBuyMotor = useMissileEnable = false;
        weaponShowIndex = 0;
        selectedWeapon = null;
        MuityplayerInfos = null;
        isInGuideScene = false;
        isShowDialog = false;
        isTurnLeft = false;
        isTurnRight = false;
    }

    /// <summary>
    /// The three daily missions (slots into the daily mission pool): picked anew, distinct and not started, on the
    /// first start of each day of the server's date (Interface.GetTime); otherwise as saved.
    /// </summary>
    public static void LoadDailyMissions(int poolSize)
    {
        // Joins the login year, week of year and day of week into one key; it changes exactly when
        // the server day changes. It is compared with the key stored by the previous call.
        string today = UserAllInfo.allInfo.loginYear + "-" + UserAllInfo.allInfo.loginWeekOfYear + "-" + UserAllInfo.allInfo.loginDayOfWeek;
        bool isNewDay = CommonUtil.GetDataString("DailyMissionDay", string.Empty) != today;
        System.Collections.Generic.List<int> pool = new System.Collections.Generic.List<int>();
        // Indices 0 to poolSize-1. Each pick is removed, so the three missions are distinct. The
        // pool must hold at least three, or the last pick indexes an empty list.
        for (int i = 0; i < poolSize; i++)
            pool.Add(i);
        dailyMissionDatas = new DailyMissionSaveData[3];
        for (int i = 0; i < dailyMissionDatas.Length; i++)
        {
            DailyMissionSaveData slot = new DailyMissionSaveData { missionData = new MissionSaveData() };
            if (isNewDay)
            {
                // The int Range excludes its upper bound, so any remaining entry can be picked.
                slot.missionIndex = pool[Random.Range(0, pool.Count)];
                pool.Remove(slot.missionIndex);
                CommonUtil.SetDataInt("DailyMission" + i + "Index", slot.missionIndex);
                CommonUtil.SetDataInt("DailyMission" + i + "Count", 0);
                // Stores a count of zero and the Undone state, so a restart later that day
                // restores a fresh mission rather than a stale one.
                CommonUtil.SetDataInt("DailyMission" + i + "State", (int)MissionState.Undone);
            }
            else
            {
                // With no saved index, slot i falls back to mission i.
                slot.missionIndex = CommonUtil.GetDataInt("DailyMission" + i + "Index", i);
                slot.missionData.exeCount = CommonUtil.GetDataInt("DailyMission" + i + "Count", 0);
                slot.missionData.state = (MissionState)CommonUtil.GetDataInt("DailyMission" + i + "State", 0);
            }
            dailyMissionDatas[i] = slot;
        }
        // Written after every slot is saved, so the next call on the same day takes the restore
        // branch.
        CommonUtil.SetDataString("DailyMissionDay", today);
    }
}
