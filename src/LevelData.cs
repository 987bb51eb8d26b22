using UnityEngine;

/// <summary>
/// A level: its figures (map, scene, type, laps, rivals, unlock price) and, for the race being run, its results.
/// </summary>
public class LevelData : MonoBehaviour {

    public int seasonIndex;
    public int levelIndex;
    public string levelName;
    public string levelMap;
    public string levelScene;
    public LevelType levelType;
    public int spawnIndex;
    public bool isReverse;
    public int lapCount;
    public LevelAIInfo[] aiInfos;
    public int lockNeedStarNum;
    public CostInfo unLockCost;
    public LevelTask[] tasks;

    public bool isLock;
    public bool isNew;
    public bool isNeedUpdate;
    public float recordTime;
    public int playerRank;

    public bool isResetGame;
    public bool isFail;
    public float OverTime;
    public int OverRank;
    public int GetCoinCount;
    public int RollerCount;
    public int SpiralCount;
    public int KnockedCount;
    public int DamageCount;

    // The race being run, as the HUD shows it (MyRaceManager).
    public int CountDownTime;
    public float CurrentCountDownTime;
    public float CurrentTime;
    public int CurrentLap;
    public int CurrentPlayerCount;
    public int CurrentRank;
    public int CurrentSpeed;
    public float CurrentNitrogenCount;
    public bool isWrongWay;
    public bool isPrewarm = true;

    /// <summary>
    /// The player and the AI rivals.
    /// </summary>
    public int GetPlayerCount() {
        return aiInfos.Length + 1;
    }
}
