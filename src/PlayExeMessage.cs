using UnityEngine;

/// <summary>
/// The race scene's command hub: on start it shows the race's controls (PLAY, or BUTTON_PLAY in button mode) and
/// starts the race (RacePrepare.StartRace); the in-race buttons and the result boards call it.
/// </summary>
public class PlayExeMessage : MonoBehaviour
{
    public static PlayExeMessage instance;

    /// <summary>The board shown when the race is over (EndBoard).</summary>
    public GameObject endBoard;

    bool raceStarted;
    float pausedAt;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        MenuRootController.instance.ShowMenu(GameData.isButtonMode ? MenuType.BUTTON_PLAY : MenuType.PLAY);
    }

    void Update()
    {
        // The race starts once the player's bike is on the grid.
        if (!raceStarted && GameStaticData.racePrepare && GameStaticData.player)
        {
            raceStarted = true;
            GameStaticData.racePrepare.StartRace();
        }
    }

    public void StartTurnLeft() { GameData.isTurnLeft = true; }
    public void EndTurnLeft() { GameData.isTurnLeft = false; }
    public void StartTurnRight() { GameData.isTurnRight = true; }
    public void EndTurnRight() { GameData.isTurnRight = false; }

    public void StartBrakeMotor() { GameStaticData.inputPlayer.Brake = true; }
    public void EndBrakeMotor() { GameStaticData.inputPlayer.Brake = false; }
    public void UseSpeedMotor() { GameStaticData.inputPlayer.useSpeedMotor = true; }
    public void EndSpeedMotor() { GameStaticData.inputPlayer.useSpeedMotor = false; }
    public void UseMissile() { GameStaticData.inputPlayer.ShootMissile(); }
    public void UseWeapon() { GameStaticData.inputPlayer.fsm.processEvent(MotorFSM.Event.ATTACK, null); }
    public void ResetGame() { GameStaticData.inputPlayer.Reset(false); }
    public void ChangeCamera() { GameStaticData.motorCamera.ChangeCamera(); }
    public void ErrorWay() { GameStaticData.inputPlayer.isWrongWay = true; }

    public void CollectGetCoin()
    {
        GameData.selectedLevel.GetCoinCount++;
        SoundManager.instance.PlayGetItem();
    }

    /// <summary>
    /// Stops the race clock and shows the in-race options; the time paused is left out of the race time.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0;
        pausedAt = Time.unscaledTime;
        GameStaticData.pauseController.activatePause = true;
        MenuRootController.instance.ShowMenu(MenuType.GAME_OPTION);
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        // Only a pause stopped the clock; the options button opens the options with the race going on.
        if (GameStaticData.pauseController.activatePause) GameStaticData.myRaceManager.pauseTime += Time.unscaledTime - pausedAt;
        GameStaticData.pauseController.activatePause = false;
        MenuRootController.instance.ShowMenu(GameData.isButtonMode ? MenuType.BUTTON_PLAY : MenuType.PLAY);
    }

    public void OverGame()
    {
        endBoard.SetActive(true);
    }

    /// <summary>
    /// The same race again; after a multiplayer race, back to the garage's menu scene.
    /// </summary>
    public void RestartGame()
    {
        if (GameData.selectedLevel.levelType == LevelType.MultiplayerClassic || GameData.selectedLevel.levelType == LevelType.MultiplayerKnockout)
        {
            LeaveRace();
            return;
        }
        StartLoadController.LoadRace();
    }

    /// <summary>
    /// The next level of the season when it is open; otherwise (and after a multiplayer race) back to the menus.
    /// </summary>
    public void NextLevel()
    {
        LevelData level = GameData.selectedLevel;
        SeasonShowController seasons = FindObjectOfType<SeasonShowController>();
        LevelData[] levels = seasons == null ? new LevelData[0] : seasons.seasons[level.seasonIndex].GetComponentsInChildren<LevelData>();
        if (level.levelType == LevelType.MultiplayerClassic || level.levelType == LevelType.MultiplayerKnockout
            || level.levelIndex + 1 >= levels.Length || GameData.seasonDatas[level.seasonIndex].levelDatas[level.levelIndex + 1].isLock)
        {
            LeaveRace();
            return;
        }
        GameData.selectedLevel = levels[level.levelIndex + 1];
        StartLoadController.LoadRace();
    }

    public void BackLevel() { LeaveRace(); }
    public void BackMain() { LeaveRace(); }

    void LeaveRace()
    {
        Time.timeScale = 1;
        GameData.isStartToPlay = false;
        Application.LoadLevel(LogoController.MenuLevel);
    }
}
