using UnityEngine;

/// <summary>
/// The race scene's command hub: the in-race buttons and the result boards call it.
/// </summary>
public class PlayExeMessage : MonoBehaviour
{
    public static PlayExeMessage instance;

    void Awake()
    {
        instance = this;
    }

    public void StartTurnLeft() { GameData.isTurnLeft = true; }
    public void EndTurnLeft() { GameData.isTurnLeft = false; }
    public void StartTurnRight() { GameData.isTurnRight = true; }
    public void EndTurnRight() { GameData.isTurnRight = false; }

    // The bike's own commands; the race issue joins them to the player's bike.
    public void StartBrakeMotor() { }
    public void EndBrakeMotor() { }
    public void UseSpeedMotor() { }
    public void EndSpeedMotor() { }
    public void UseMissile() { }
    public void UseWeapon() { }
    public void ResetGame() { }
    public void ChangeCamera() { }
    public void ErrorWay() { }

    public void CollectGetCoin()
    {
        GameData.selectedLevel.GetCoinCount++;
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
        MenuRootController.instance.ShowMenu(MenuType.GAME_OPTION);
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        MenuRootController.instance.BackMenu();
    }

    public void OverGame()
    {
        GameData.isStartToPlay = false;
        MenuRootController.instance.ShowMenu(MenuType.OVER);
    }

    public void RestartGame() { LeaveRace(); }
    public void NextLevel() { LeaveRace(); }
    public void BackLevel() { LeaveRace(); }
    public void BackMain() { LeaveRace(); }

    void LeaveRace()
    {
        Time.timeScale = 1;
        GameData.isStartToPlay = false;
        Application.LoadLevel(LogoController.MenuLevel);
    }
}
