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

    // Session state
    public static float timeOut = 5;
    public static bool isStartToPlay;
    public static bool isInGuideScene;
    public static bool isShowDialog;
    public static bool isTurnLeft;
    public static bool isTurnRight;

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
        isShockOpened = CommonUtil.GetDataBool("isShockOpened", true);
        isAutoAttack = CommonUtil.GetDataBool("isAutoAttack", true);
        isButtonMode = CommonUtil.GetDataBool("isButtonMode", false);
        sensitivityValue = CommonUtil.GetDataFloat("sensitivityValue", 0.5f);
        clickModeButtonTimes = CommonUtil.GetDataInt("clickModeButtonTimes", 0);

        isStartToPlay = false;
        isInGuideScene = false;
        isShowDialog = false;
        isTurnLeft = false;
        isTurnRight = false;
    }
}
