using UnityEngine;

/// <summary>
/// The loading screen (START_LOAD): takes the chosen props into the race (PropSelectedInfo, GameData.selectedProp)
/// and loads the selected level's race scene.
/// </summary>
public class StartLoadController : MonoBehaviour
{
    void OnEnable()
    {
        GameData.selectedProp = PropSelectedInfo.instance;
        LoadRace();
    }

    /// <summary>
    /// Loads the race scene of GameData.selectedLevel, unpaused, with a fresh count of its results; each race (a
    /// restart, the next level too) takes the chosen props again from their stock.
    /// </summary>
    public static void LoadRace()
    {
        GameData.selectedProp.InitSeletedProps();
        LevelData level = GameData.selectedLevel;
        level.OverRank = 0;
        level.OverTime = 0;
        level.GetCoinCount = level.RollerCount = level.SpiralCount = level.KnockedCount = level.DamageCount = 0;
        level.isFail = level.isResetGame = false;
        GameData.isStartToPlay = true;
        Time.timeScale = 1;
        Application.LoadLevel(level.levelScene);
    }
}
