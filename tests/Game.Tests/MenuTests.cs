/*
 * Walks the menu flow through MenuRootController: which menu shows after clicks on back and start,
 * and what the top and start boards show for the current menu and motor. LevelButton finds a
 * level's select button by its season and level index. Level and season unlocks are priced from
 * the diamonds granted and left, and each lock is then checked in GameData, in the saved key and
 * in the server copy. Some steps switch the network off through AndroidJavaClass and expect the
 * no-connection dialog instead of the next menu.
 */
using System.Linq;
using UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus: the main menu, back, the start flow, level select and unlocking levels and seasons.
/// </summary>
public class MenuTests : ServerTest
{
    static LevelSelectButton LevelButton(int season, int level)
    {
        // Matches on the button's data rather than its object name, searching inactive buttons
        // too; First throws if no button has that pair.
        return Menu(MenuType.LEVEL).GetComponentsInChildren<LevelSelectButton>(true)
            .First(b => b.seasonData.seasonIndex == season && b.leveData.levelIndex == level);
    }

    [Fact]
    public void MainMenuResetsTheGarageFollowsBillingAndEscapeAsksToExit()
    {
        EnterMenu();
        Assert.True(MenuShown(MenuType.MAIN));
        MainBoard main = Menu(MenuType.MAIN).GetComponent<MainBoard>();
        // One backup motor is active, and the index point for motor 13 shows.
        Assert.Equal(1, MotorShowController.instance.BackupMotors.Count(m => m.activeSelf));
        Assert.True(MotorIndexPoints.instance.points[13].gameObject.activeSelf);
        Assert.False(main.goMoreButton.activeSelf);
        Assert.False(main.goReviewButton.activeSelf);
        Assert.True(main.goExchangeButton.activeSelf);

        // Escape is ignored while a dialog is open; two frames let the key press be read and
        // handled.
        DialogRootController.instance.ShowDialog(DialogType.BuySuccess);
        Input.PressKey(KeyCode.Escape);
        Host.Frame();
        Host.Frame();
        Assert.False(DialogShown(DialogType.Exit));
        DialogRootController.instance.CloseDialog();
        // With no dialog open, Escape brings up the exit dialog.
        Input.PressKey(KeyCode.Escape);
        Host.Frame();
        Host.Frame();
        Assert.True(DialogShown(DialogType.Exit));
    }

    [Fact]
    public void BackReturnsToThePreviousMenuAndBackMainLeavesTheRace()
    {
        EnterMenu();
        MenuRootController.instance.ShowMenu(MenuType.GARAGE);
        MenuRootController.instance.ShowMenu(MenuType.LEVEL);
        BackButton back = In<BackButton>(GameObject.Find("TopBoard"));
        // Back pops menus in reverse order: from level to garage, then from garage to main.
        Click(back);
        Assert.True(MenuShown(MenuType.GARAGE));
        Click(back);
        Assert.True(MenuShown(MenuType.MAIN));

        // BackMain from the race's over menu is given a PlayExeMessage object and the race flag;
        // it ends on the main menu once loading finishes, with the flag cleared.
        MenuRootController.instance.ShowMenu(MenuType.OVER);
        new GameObject("PlayExeMessage").AddComponent<PlayExeMessage>();
        GameData.isStartToPlay = true;
        Click(new GameObject("BackMain").AddComponent<BackMainButton>());
        Host.Frame();
        Assert.True(Until(() => MenuUIManager.isLoadUIFinished && MenuShown(MenuType.MAIN)));
        Assert.False(GameData.isStartToPlay);
    }

    [Fact]
    public void TopAndStartBoardsFollowTheMenuAndTheChosenMotor()
    {
        EnterMenu();
        TopBoardController top = GameObject.Find("TopBoard").GetComponent<TopBoardController>();
        // On the main menu the top board has no back button and shows the user info.
        Assert.False(top.goBackButton.activeSelf);
        Assert.True(top.goUserInfo.activeSelf);
        MenuRootController.instance.ShowMenu(MenuType.GARAGE);
        Assert.True(top.goMotorInfo.activeSelf);
        Assert.True(StartBoard.instance.goStartButton.activeSelf);
        // Motor 1 is locked, so the start board swaps the start button for the buy button.
        MotorShowController.instance.ShowNext();
        Assert.False(StartBoard.instance.goStartButton.activeSelf);
        Assert.True(StartBoard.instance.goBuyMotorButton.activeSelf);
        MenuRootController.instance.ShowMenu(MenuType.STORE);
        Assert.Equal("商城", In<TypeInfoController>(top.goTypeInfo).typeInfo.text);
    }

    [Fact]
    public void StartButtonsLeadFromTheGarageThroughTheLevelToTheRace()
    {
        EnterMenu();
        StartButton start = StartBoard.instance.goStartButton.GetComponent<StartButton>();
        OptionButton option = In<OptionButton>(Menu(MenuType.MAIN));
        Click(option);
        Assert.True(MenuShown(MenuType.OPTION));

        // With a level already chosen, the level info's start goes to the garage and the garage's
        // start goes to the props menu.
        GameData.selectedLevel = LevelButton(0, 0).leveData;
        MenuRootController.instance.ShowMenu(MenuType.LEVEL_INFO);
        Click(In<StartButton>(Menu(MenuType.LEVEL_INFO)));
        Assert.True(MenuShown(MenuType.GARAGE));
        Click(start);
        Assert.True(MenuShown(MenuType.PROP));
        // A multiplayer level makes the props start need the network, and it leads to player
        // matching instead of loading.
        GameData.selectedLevel = In<LevelData>(Menu(MenuType.MUILTY_PLAYER));
        GameData.selectedLevel.levelType = LevelType.MultiplayerClassic;
        AndroidJavaClass.NetworkConnected = false;
        Click(In<StartButton>(Menu(MenuType.PROP)));
        Assert.True(DialogShown(DialogType.NoConnection));
        AndroidJavaClass.NetworkConnected = true;
        Click(In<StartButton>(Menu(MenuType.PROP)));
        Assert.True(MenuShown(MenuType.MATCH_PALYER));

        // Clearing the menu stack and the level makes the garage's start go to level select first.
        MenuRootController.instance.Clear();
        GameData.selectedLevel = null;
        MenuRootController.instance.ShowMenu(MenuType.GARAGE);
        Click(start);
        Assert.True(MenuShown(MenuType.LEVEL));
        Click(LevelButton(0, 0));
        Assert.True(MenuShown(MenuType.LEVEL_INFO));
        Click(In<StartButton>(Menu(MenuType.LEVEL_INFO)));
        Assert.True(MenuShown(MenuType.PROP));
        // A single-player start shows the loading menu, sets the race flag and loads the level
        // scene, here Level_Bridge.
        Click(In<StartButton>(Menu(MenuType.PROP)));
        Assert.True(MenuShown(MenuType.START_LOAD));
        Assert.True(GameData.isStartToPlay);
        Assert.True(Until(() => Application.loadedLevelName == "Level_Bridge"));
        Host.Frame();
        // In the race, an option button opens the in-game options rather than the menu options.
        option = new GameObject("Option").AddComponent<OptionButton>();
        option.rootController = MenuRootController.instance;
        Click(option);
        Assert.True(MenuShown(MenuType.GAME_OPTION));
    }

    [Fact]
    public void LevelSelectTakesALevelOfAnOpenSeasonOnly()
    {
        EnterMenu();
        MenuRootController.instance.ShowMenu(MenuType.LEVEL);
        Host.Frame();
        // Season 0's level 2 is open on a fresh install and is a knockout level for six players.
        Click(LevelButton(0, 2));
        Assert.Equal("无限回避", GameData.selectedLevel.levelName);
        Assert.Equal(LevelType.Knockout, GameData.selectedLevel.levelType);
        Assert.Equal(6, GameData.selectedLevel.GetPlayerCount());

        MenuRootController.instance.ShowMenu(MenuType.LEVEL);
        // Season 1 is locked, so its level is not taken: the selection stays in season 0 and the
        // level menu stays up.
        Click(LevelButton(1, 0));
        Assert.Equal(0, GameData.selectedLevel.seasonIndex);
        Assert.True(MenuShown(MenuType.LEVEL));
    }

    [Fact]
    public void ALevelIsUnlockedForItsPriceAfterItsAnimation()
    {
        EnterMenu();
        MenuRootController.instance.ShowMenu(MenuType.LEVEL);
        Click(LevelButton(0, 1));
        UnLockLevelButton unlock = In<UnLockLevelButton>(Menu(MenuType.LEVEL_INFO));
        // Level 1 asks for 3 stars; without diamonds the unlock opens the shortage dialog and the
        // level stays locked.
        Assert.Equal("3", unlock.labNeedStarNum.text);
        Assert.Equal("生死时速", unlock.levelInfo.labLevelName.text);
        Click(unlock);
        Assert.True(DialogShown(DialogType.DiamondDeficiency));
        Assert.True(GameData.selectedLevel.isLock);

        // 12 − 5 leaves 7, so this level costs 5 diamonds; the unlock ends with no animation
        // playing and is saved and uploaded.
        Interface.DiamondChange(12);
        Click(unlock);
        Assert.False(GameData.selectedLevel.isLock);
        Assert.False(GameData.seasonDatas[0].levelDatas[1].isLock);
        Assert.False(GameData.isPlayAnimation);
        Assert.Equal(7, GameData.diamondCount);
        Assert.False(CommonUtil.GetDataBool("Season0Level1Lock", true));
        // The path runs a20 → season 0 → a22 levels → level 1 → a14 lock.
        Assert.True(Until(() => (bool?)ServerCopy()["a20"]?["0"]?["a22"]?["1"]?["a14"] == false));
    }

    [Fact]
    public void ASeasonIsUnlockedForItsPriceWithItsFirstLevel()
    {
        EnterMenu();
        MenuRootController.instance.ShowMenu(MenuType.LEVEL);
        UnLockSeasonButton unlock = Menu(MenuType.LEVEL).GetComponentsInChildren<UnLockSeasonButton>().First(b => b.seasonData.seasonIndex == 1);
        Host.Frame();
        // Season 1 costs 50 diamonds: 60 − 50 leaves 10, and its first level opens along with it.
        Assert.Equal("50", unlock.costLabel.text);
        unlock.UnLockSeason();
        Assert.True(DialogShown(DialogType.DiamondDeficiency));

        Interface.DiamondChange(60);
        unlock.UnLockSeason();
        Assert.False(unlock.seasonData.isLock);
        Assert.False(GameData.seasonDatas[1].isLock);
        Assert.False(GameData.seasonDatas[1].levelDatas[0].isLock);
        Assert.Equal(10, GameData.diamondCount);
        Host.Frame();
        Click(LevelButton(1, 0));
        // Its level 0 can now be selected, unlike in the level-select test.
        Assert.Equal(1, GameData.selectedLevel.seasonIndex);
        Assert.True(Until(() => (bool?)ServerCopy()["a20"]?["1"]?["a14"] == false));
    }

    [Fact]
    public void ASeasonBoughtAfterATopUpIsTheOneWhoseUnlockWasTapped()
    {
        EnterMenu();
        MenuRootController.instance.ShowMenu(MenuType.LEVEL);
        // Tapping season 2's unlock without diamonds opens the shortage dialog.
        Click(Menu(MenuType.LEVEL).GetComponentsInChildren<UnLockSeasonButton>().First(b => b.seasonData.seasonIndex == 2));
        DiamondDeficiencyDialog shortage = Dialog(DialogType.DiamondDeficiency).GetComponent<DiamondDeficiencyDialog>();
        // The next billing succeeds, so buying diamonds from the shortage dialog tops up; two
        // frames later the game asks to confirm the season that was tapped, index 2, shown as the
        // third.
        AndroidJavaClass.PayNextBillingForTest();
        shortage.BuyDiamond();
        Host.Frame();
        Host.Frame();
        Assert.True(DialogShown(DialogType.Confirm));
        Assert.Equal("解锁赛季“第3赛季”？", DiamondBuyQueue.instance.infoLabel.text);
    }
}
