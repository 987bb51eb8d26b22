/*
 * Exercises one single-player race from loading to its end through the ServerTest host. LoadRace
 * sets a season-0 level from the menu's SeasonShowController and waits for the race manager to
 * start recording. UntilStarted then waits out the countdown, and small helpers reach the player's
 * bike, a rival by racer index and a HUD component. Most facts store counts such as Prop{n}Count
 * or DiamondCount before loading, so the race starts with those props or diamonds. They then drive
 * the race by moving the bike, sending Unity messages to triggers and clicking HUD buttons.
 * Several facts end with a restart or a return to the menu and check what carries over.
 */
using System.Linq;
using DerbyAPISpace;
using UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The race: set-up, countdown, live values, driving, the in-race buttons, resets, pickups and zones, knockout, the
/// end and its rewards, the rider and the scenery.
/// </summary>
public class RaceTests : ServerTest
{
    /// <summary>From the menu, the loading screen of a level of season 0: the race scene loaded and its bikes on the grid.</summary>
    static void LoadRace(int level)
    {
        // Sets selectedLevel directly and shows START_LOAD, which skips the level list. The wait
        // ends when startRecord is set, which is before the countdown finishes.
        EnterMenu();
        GameData.selectedLevel = FindLevel(0, level);
        MenuRootController.instance.ShowMenu(MenuType.START_LOAD);
        Assert.True(Host.RunUntil(() => GameStaticData.myRaceManager && GameStaticData.myRaceManager.startRecord, 10));
    }

    static LevelData FindLevel(int season, int level)
    {
        // level indexes the season's LevelData components in hierarchy order. An index past the
        // end throws.
        return Object.FindObjectOfType<SeasonShowController>().seasons[season].GetComponentsInChildren<LevelData>()[level];
    }

    static void UntilStarted()
    {
        Assert.True(Host.RunUntil(() => GameStaticData.myRaceManager.raceState == RaceState.Started, 10));
    }

    /// <summary>
    /// Read fresh on each use, so after a restart it returns the new race's bike.
    /// </summary>
    static MotorInputPlayer Player { get { return GameStaticData.inputPlayer; } }

    [Fact]
    public void RaceSetUpGivesThePlayersBikeItsFiguresAndTheLevelsRivals()
    {
        CommonUtil.SetDataBool("isFirstIntoGame", false);
        CommonUtil.SetDataInt("Motor0Unit1", 1);
        CommonUtil.SetDataInt("Prop5Count", 1);
        LoadRace(0);
        RaceManager race = GameStaticData.raceManager;
        Assert.Equal(2, race.RaceLaps);
        Assert.Equal(6, race.RacePlayers);
        Assert.Equal(6, GameStaticData.myRaceManager.racerTotal);
        Assert.Equal(6, race.Racers.Count);
        // Both speed and brake come out scaled by 1.1. A base speed of 104 gives 114.4.
        Assert.Equal(104f * 1.1f, Player.control.normalTargetSpeed, 3);
        Assert.Equal(GameData.selectedMotor.CurrentBrakeValue * 1.1f, Player.control.brakeTorque, 3);
        Assert.Equal(WeaponType.Boots, Player.weapon);
        // AI prefab names carry two characters before the motor type name, so Substring(2)
        // compares the rest with the level's rival info.
        Assert.Equal(GameData.selectedLevel.aiInfos[1].motorType.ToString(), race.AIRacerPrefab[1].name.Substring(2));
        // The same object serves as both the destroy controller and the pause controller.
        Assert.Same(GameStaticData.gameDestoryController, GameStaticData.pauseController);
    }

    /// <summary>
    /// i indexes raceManager.Racers, which holds six racers in level 0.
    /// </summary>
    static MotorInput Rival(int i) { return GameStaticData.raceManager.Racers[i].GetComponent<MotorInput>(); }

    /// <summary>
    /// Finds a component under a menu, by default the in-race PLAY HUD.
    /// </summary>
    static T Hud<T>(MenuType menu = MenuType.PLAY) where T : Component { return In<T>(Menu(menu)); }

    [Fact]
    public void CountdownRunsThreeTwoOneThenStartsWithTheStartSprint()
    {
        CommonUtil.SetDataBool("isFirstIntoGame", false);
        CommonUtil.SetDataInt("Prop1Count", 1);
        LoadRace(0);
        System.Collections.Generic.List<int> counts = new System.Collections.Generic.List<int>();
        // Records each new countdown value while waiting for the start. A value repeated on the
        // next poll is not added again, so each step appears once.
        Assert.True(Host.RunUntil(() =>
        {
            int count = GameStaticData.myRaceManager.countDown;
            if (counts.Count == 0 || counts.Last() != count) counts.Add(count);
            return GameStaticData.myRaceManager.raceState == RaceState.Started;
        }, 10));
        // Only positive values are compared, so a 0 seen around the start does not matter.
        Assert.Equal(new[] { 3, 2, 1 }, counts.Where(c => c > 0));
        // With Prop1Count stored as 1, the race starts with the start sprint and forced nitro, and
        // that prop's count drops to 0.
        Assert.True(Player.isStartSprint);
        Assert.True(Player.forceNitro);
        Assert.Equal(0, GameData.propDatas[1].propCount);
        MyRaceAudio audio = GameStaticData.myRaceManager.GetComponent<MyRaceAudio>();
        Host.Frame();
        // One frame after the start, the countdown source last played the start clip.
        Assert.Same(audio.start, audio.countDown.lastPlayed);
        Host.Run(3.5f);
        Assert.False(Player.isStartSprint);

        Click(Hud<PauseButton>());
        Click(In<RestartButton>(Menu(MenuType.GAME_OPTION)));
        Host.Frame();
        Assert.True(Until(() => GameStaticData.myRaceManager && GameStaticData.myRaceManager.startRecord));
        // The prop count is now 0, so the restarted race starts without the sprint.
        UntilStarted();
        Assert.False(Player.isStartSprint);
    }

    [Fact]
    public void LiveValuesFollowTheRaceLessThePausedTime()
    {
        LoadRace(0);
        UntilStarted();
        Host.Run(5);
        LevelData level = GameData.selectedLevel;
        // Race time after 5 units, allowing 0.5 either side for how the start lines up with the
        // run.
        Assert.InRange(level.CurrentTime, 4.5f, 5.5f);
        Assert.Equal(1, level.CurrentLap);
        Assert.InRange(level.CurrentRank, 1, 6);
        Assert.True(level.CurrentSpeed > 0);
        Assert.Equal(6, level.CurrentPlayerCount);

        Click(Hud<PauseButton>());
        Assert.True(MenuShown(MenuType.GAME_OPTION));
        Assert.True(GameStaticData.pauseController.activatePause);
        Host.Run(2);
        Click(In<ResumeButton>(Menu(MenuType.GAME_OPTION)));
        Assert.True(MenuShown(MenuType.PLAY));
        Host.Frame();
        // The two units spent paused go into pauseTime and are left out of CurrentTime, which
        // stays below 5.6.
        Assert.InRange(GameStaticData.myRaceManager.pauseTime, 1.9f, 2.1f);
        Assert.InRange(level.CurrentTime, 4.5f, 5.6f);
        Click(Hud<OptionButton>());
        Assert.True(MenuShown(MenuType.GAME_OPTION));
        Host.Run(1);
        Click(In<ResumeButton>(Menu(MenuType.GAME_OPTION)));
        // The option button opens the same menu, but after another unit there pauseTime still
        // reads about 2. That path does not add to it.
        Assert.InRange(GameStaticData.myRaceManager.pauseTime, 1.9f, 2.1f);

        // ErrorWay flags the level as wrong-way by the next frame.
        PlayExeMessage.instance.ErrorWay();
        Host.Frame();
        Assert.True(level.isWrongWay);
    }

    [Fact]
    public void DrivingFollowsTheButtonsOrTheTiltNitroBrakeShieldAndReserve()
    {
        CommonUtil.SetDataBool("isFirstIntoGame", false);
        CommonUtil.SetDataInt("Prop3Count", 1);
        CommonUtil.SetDataInt("Prop2Count", 1);
        LoadRace(0);
        UntilStarted();
        // With Prop3Count and Prop2Count stored, the bike starts shielded with a nitro maximum of
        // 200. Vertical reads 1 with nothing pressed.
        Assert.True(Player.isShield);
        Assert.Equal(200, Player.control.nitroPowerMax);
        Assert.Equal(1, Player.Vertical);

        // In button mode, holding the left button makes Horizontal negative.
        GameData.isButtonMode = true;
        UICamera.Press(Hud<TurnLeftButton>().gameObject, true);
        Host.Frame();
        Assert.True(Player.Horizontal < 0);
        UICamera.Press(Hud<TurnLeftButton>().gameObject, false);
        GameData.isButtonMode = false;
        Input.acceleration = new Vector3(0.2f, 0, 0);
        Host.Frame();
        // In tilt mode, Horizontal is the x tilt times 3 plus the sensitivity. For example, 0.2 *
        // (3 + 1) = 0.8 when the sensitivity is 1.
        Assert.Equal(0.2f * (3 + GameData.sensitivityValue), Player.Horizontal, 3);
        Input.acceleration = Vector3.zero;

        // Starting from 50 power, the button turns nitro on, and one second of use lowers the
        // power.
        Player.control.NitroPower = 50;
        Click(Hud<NitrogenButton>());
        Host.Frame();
        Assert.True(Player.Nitro);
        Host.Run(1);
        Assert.True(Player.control.NitroPower < 50);

        float speed = Player.control.speed;
        UICamera.Press(Hud<BrakeButton>().gameObject, true);
        Host.Run(1);
        // Holding brake sets Vertical to -1 and lowers speed within a second.
        Assert.Equal(-1, Player.Vertical);
        Assert.True(Player.control.speed < speed);
        UICamera.Press(Hud<BrakeButton>().gameObject, false);

        // The first hit only removes the shield. The second one counts as damage.
        Player.Hurt();
        Assert.False(Player.isShield);
        Assert.Equal(0, GameData.selectedLevel.DamageCount);
        Player.Hurt();
        Assert.Equal(1, GameData.selectedLevel.DamageCount);
    }

    [Fact]
    public void InRaceButtonsReachTheirCommands()
    {
        CommonUtil.SetDataBool("isFirstIntoGame", false);
        CommonUtil.SetDataInt("Prop6Count", 1);
        CommonUtil.SetDataInt("DiamondCount", 7);
        LoadRace(0);
        UntilStarted();
        Host.Frame();
        Assert.NotEqual(Vector3.zero, GameStaticData.motorCamera.transform.position);
        UseMissileButton missile = Hud<UseMissileButton>();
        GameData.isAutoAttack = false;
        // With auto attack off, the bike is placed at x 8 and a rival 5 ahead of it.
        Player.transform.position = new Vector3(8, 0, Player.transform.position.z);
        MotorInput ahead = Rival(2);
        ahead.transform.position = Player.transform.position + new Vector3(0, 0, 5);
        Click(missile);
        // The first click uses the stored missile.
        Assert.Equal(0, GameData.propDatas[6].propCount);
        Click(missile);
        // A second click right away changes nothing, leaving the 7 diamonds, while the rival ahead
        // goes into Hurt.
        Assert.Equal(7, GameData.diamondCount);
        Assert.True(Host.RunUntil(() => ahead.fsm.currentState() == MotorFSM.State.Hurt, 1));
        Assert.True(Host.RunUntil(() => missile.uiButton.isEnabled, 10));
        Click(missile);
        // Once the button is enabled again and no missiles are left, a launch costs 5 diamonds, 7
        // down to 2. With 2 left, the next click opens the MissileDeficiency dialog instead.
        Assert.Equal(2, GameData.diamondCount);
        Assert.True(Host.RunUntil(() => missile.uiButton.isEnabled, 10));
        Click(missile);
        Assert.True(DialogShown(DialogType.MissileDeficiency));
        DialogRootController.instance.CloseDialog();

        MotorInput rival = Rival(1);
        // A rival one unit beside the bike is in reach. The weapon button puts the bike into
        // Attack and the rival into Hurt, and counts one knock.
        rival.transform.position = Player.transform.position + new Vector3(1, 0, 0);
        Host.Frame();
        Assert.Equal(MotorFSM.State.Run, Player.fsm.currentState());
        Click(Hud<UseWeaponButton>());
        Assert.Equal(MotorFSM.State.Attack, Player.fsm.currentState());
        Assert.Equal(MotorFSM.State.Hurt, rival.fsm.currentState());
        Assert.Equal(1, GameData.selectedLevel.KnockedCount);

        Host.Run(1);
        // With auto attack on, a rival in the same spot is attacked within one frame and no click,
        // raising the count to 2.
        GameData.isAutoAttack = true;
        rival.transform.position = Player.transform.position + new Vector3(1, 0, 0);
        Host.Frame();
        Assert.Equal(MotorFSM.State.Attack, Player.fsm.currentState());
        Assert.Equal(2, GameData.selectedLevel.KnockedCount);

        Click(Hud<CameraButton>());
        Assert.Equal(1, GameStaticData.motorCamera.view);

        Click(Hud<PauseButton>());
        Click(In<RestartButton>(Menu(MenuType.GAME_OPTION)));
        // lapTotal 2 shows the restarted race is level 0 again. After the pause, the time scale is
        // back to 1.
        Assert.True(Until(() => GameStaticData.myRaceManager && GameStaticData.myRaceManager.startRecord && GameStaticData.myRaceManager.lapTotal == 2));
        Assert.Equal(1f, Time.timeScale);

        Click(Hud<PauseButton>());
        Click(In<BackMainButton>(Menu(MenuType.GAME_OPTION)));
        Assert.True(Until(() => InMenu() && MenuShown(MenuType.MAIN)));
    }

    [Fact]
    public void ResetPutsTheBikeBackOnTheTrack()
    {
        LoadRace(0);
        UntilStarted();
        // Reset moves the bike from x 9 to x 0 and sets isResetState.
        Player.transform.position = new Vector3(9, 0, Player.transform.position.z);
        Click(Hud<ResetButton>());
        Assert.Equal(0f, Player.transform.position.x);
        Assert.True(Player.isResetState);
        MotorPlayerSkinController seat = Player.GetComponentInChildren<MotorPlayerSkinController>();
        seat.Crash();
        // Reset also ends a crash's ragdoll.
        Click(Hud<ResetButton>());
        Assert.False(seat.player.isRagdoll);

        Host.Run(1.5f);
        UICamera.Press(Hud<BrakeButton>().gameObject, true);
        // Holding brake long enough sets isResetGame without a click. Two and a half units later,
        // a bike moved to x 5 is back at x 0, to one decimal place.
        Assert.True(Host.RunUntil(() => GameData.selectedLevel.isResetGame, 20, 0.1f));
        Player.transform.position = new Vector3(5, 0, Player.transform.position.z);
        Host.Run(2.5f);
        Assert.Equal(0f, Player.transform.position.x, 1);
        UICamera.Press(Hud<BrakeButton>().gameObject, false);

        Host.Run(1.5f);
        Player.transform.position = new Vector3(7, 0, Player.transform.position.z);
        // The Collision is built by hand and sent to the OutSideCheck object. It puts the bike
        // back at x 0 and flags it wrong-way.
        Object.FindObjectOfType<OutSideCheck>().SendMessage("OnCollisionEnter", new Collision { collider = Player.GetComponent<Collider>() });
        Assert.Equal(0f, Player.transform.position.x);
        Assert.True(Player.isWrongWay);
    }

    [Fact]
    public void PickupsAndZonesCountCoinsRefillNitroRollAndBoost()
    {
        LoadRace(0);
        UntilStarted();
        Collider bike = Player.GetComponent<Collider>();
        Coin coin = Object.FindObjectOfType<Coin>();
        // A coin taken counts one and hides, then shows again within 5.5 units.
        coin.SendMessage("OnTriggerEnter", bike);
        Assert.Equal(1, GameData.selectedLevel.GetCoinCount);
        Assert.False(coin.coin.activeSelf);
        Host.Run(5.5f);
        Assert.True(coin.coin.activeSelf);

        Player.control.NitroPower = 0;
        // A nitro can refills the power from 0 to 50.
        Object.FindObjectOfType<NitroCan>().SendMessage("OnTriggerEnter", bike);
        Assert.Equal(50f, Player.control.NitroPower);

        // The roll trigger is sent once the speed is above 60, and the roll is counted after about
        // 1.2 units.
        Assert.True(Host.RunUntil(() => Player.control.speed > 60, 20, 0.1f));
        Object.FindObjectOfType<AIrRollTrigger>().SendMessage("OnTriggerEnter", bike);
        Assert.True(Player.control.roll);
        Host.Run(1.2f);
        Assert.Equal(1, GameData.selectedLevel.RollerCount);

        // A moving obstacle advances along z within a second.
        MoveObstacle obstacle = Object.FindObjectOfType<MoveObstacle>();
        float z = obstacle.transform.position.z;
        Host.Run(1);
        Assert.True(obstacle.transform.position.z > z);

        AccelerateTrigger boost = Object.FindObjectOfType<AccelerateTrigger>();
        // The boost zone forces nitro on entry, and the effect ends within 1.2 units of leaving.
        boost.SendMessage("OnTriggerEnter", bike);
        Assert.True(Player.forceNitro);
        boost.SendMessage("OnTriggerExit", bike);
        Host.Run(1.2f);
        Assert.False(Player.forceNitro);
    }

    [Fact]
    public void KnockoutTakesTheLastRacerOutEachRoundAndTheLastIsThePlayersEnd()
    {
        LoadRace(2);
        UntilStarted();
        // Level index 2 is a knockout race. Its target speed is raised to 150 so the player stays
        // in through the first round.
        Player.control.normalTargetSpeed = 150;
        // Eliminations only begin after the prewarm stage ends.
        Assert.True(Host.RunUntil(() => !GameData.selectedLevel.isPrewarm, 20, 0.1f));
        Assert.Equal(6, EliminateRank.Instance().GetTotalPlayer());
        // About 25.5 units later one racer is out, taking the count from 6 to 5.
        Host.Run(25.5f, 0.1f);
        Assert.Equal(5, EliminateRank.Instance().GetTotalPlayer());
        Assert.Equal(5, GameData.selectedLevel.CurrentPlayerCount);

        // Placed behind the start and stopped, the player is the next out and ends ranked 5th.
        Player.transform.position = new Vector3(0, 0, -500);
        Player.control.normalTargetSpeed = 0;
        Assert.True(Host.RunUntil(() => GameStaticData.myRaceManager.raceState == RaceState.Finished, 20, 0.1f));
        Assert.Equal(5, GameData.selectedLevel.OverRank);
    }

    [Fact]
    public void TheRaceEndRecordsTheResultAndPaysAndNextGoesOnToAnOpenLevel()
    {
        LoadRace(0);
        UntilStarted();
        // With 12 coins set by hand, the bike is moved to z 1980 (2 * 1000 - 20). It finishes the
        // two-lap race first within the wait.
        GameData.selectedLevel.GetCoinCount = 12;
        Player.transform.position = new Vector3(0, 0, 2 * 1000 - 20);
        Assert.True(Host.RunUntil(() => GameStaticData.myRaceManager.raceState == RaceState.Finished, 10, 0.1f));
        Assert.True(PlayExeMessage.instance.endBoard.activeSelf);
        Assert.Equal(1, GameData.selectedLevel.OverRank);
        Assert.True(Host.RunUntil(() => MenuShown(MenuType.OVER), 10, 0.1f));
        EndLevelInfo result = Menu(MenuType.OVER).GetComponent<EndLevelInfo>();
        // Earned coins are 100, plus the 12 picked up, plus 25, making 137. All of them go to
        // gold.
        Assert.Equal(100 + 12 + 25, result.earnedCoins);
        Assert.Equal(137, GameData.goldCount);
        // The save data records rank 1, the race time and both finished tasks, and the star count
        // reaches 5. Level 1 stays locked until it is bought.
        LevelSaveData saved = GameData.seasonDatas[0].levelDatas[0];
        Assert.Equal(1, saved.playerRank);
        Assert.Equal(GameData.selectedLevel.OverTime, saved.recordTime);
        Assert.True(saved.tasks[0].isFinished);
        Assert.True(saved.tasks[1].isFinished);
        Assert.Equal(5, GameData.allStarCount);
        Assert.True(GameData.seasonDatas[0].levelDatas[1].isLock);
        Assert.Equal(1, MissionDataCollector.passLevelCount);
        Assert.Equal(12, MissionDataCollector.coinGetCount);
        // Each ?. step yields null for a missing key, so the poll keeps retrying until the nested
        // value in the server copy reaches 1.
        Assert.True(Until(() => (int?)ServerCopy()["a20"]?["0"]?["a22"]?["0"]?["a23"] == 1));

        Interface.UnlockCheckpoint(0, 1, GameData.diamondCount); // level 1 bought, as UnLockLevelButton does
        Click(In<NextLevelButton>(Menu(MenuType.OVER)));
        // Next loads level index 1.
        Assert.True(Until(() => GameStaticData.myRaceManager && GameStaticData.myRaceManager.startRecord && GameData.selectedLevel.levelIndex == 1));
    }

    [Fact]
    public void RiderAnimatesCrashesAndIsRebornAndTheSceneryRuns()
    {
        // Effects are paused before loading, so the countdown audio and the bike's audio start
        // muted.
        GameData.isEffectPaused = true;
        LoadRace(0);
        UntilStarted();
        MotorPlayerSkinController seat = Player.GetComponentInChildren<MotorPlayerSkinController>();
        Assert.Equal(WeaponType.Boots, seat.player.weapon);
        // An ATTACK event plays the AttackRight clip, and the bike returns to Run within 0.7.
        Player.fsm.processEvent(MotorFSM.Event.ATTACK, null);
        Assert.Equal("AttackRight", seat.player.animation.clipPlaying);
        Host.Run(0.7f);
        Assert.Equal(MotorFSM.State.Run, Player.fsm.currentState());
        // Crash switches the rider to ragdoll, and Reborn switches it back.
        seat.Crash();
        Assert.True(seat.player.isRagdoll);
        seat.Reborn();
        Assert.False(seat.player.isRagdoll);

        Assert.True(GameStaticData.myRaceManager.GetComponent<MyRaceAudio>().countDown.mute);
        Assert.True(Player.audio.mute);

        // Layer 8 is culled beyond 300.
        Assert.Equal(300f, Object.FindObjectOfType<Camera>().layerCullDistances[8]);
        // The wall arrows' texture offset has moved along y, and the banner's colour changes
        // within 0.3.
        Assert.NotEqual(0f, Object.FindObjectOfType<ArrowOnWallManager>().mat.mainTextureOffset.y);
        BannerBlink banner = Object.FindObjectOfType<BannerBlink>();
        Color before = banner.mat.color;
        Host.Run(0.3f);
        Assert.NotEqual(before, banner.mat.color);
    }

    [Fact]
    public void ARandomBonusIsDrawnShownAndTakenIntoTheRace()
    {
        EnterMenu();
        GameObject shop = new GameObject("RandomShop");
        // The object is kept inactive while the component is added. Its Awake and OnEnable are
        // held back until activation, so propData is set before they run.
        shop.SetActive(false);
        shop.AddComponent<PropShowController>().propData = PropSelectedInfo.instance.propDatas[0];
        shop.SetActive(true);
        // BuyProp draws the random bonus and stores its index under RandomPropIndex.
        shop.GetComponent<PropShowController>().BuyProp();
        Assert.NotNull(GameData.randomProp);
        Assert.Equal(GameData.randomPropIndex, CommonUtil.GetDataInt("RandomPropIndex", -1));
        Host.Frame();
        Assert.NotEqual("", RandomProp.instance.infoLabel.text);
        Assert.True(RandomProp.instance.BackGround.activeSelf);
        // The drawn bonus survives a restart, and its panel shows again in the menu.
        Restart();
        EnterMenu();
        Assert.True(RandomProp.instance.BackGround.activeSelf);

        // A coin bonus of 50 is set by hand and taken as loading starts: PropSelectedInfo marks
        // coin with value 50, and randomPropIndex resets to -1.
        GameData.randomProp = new PropInfo { type = PropType.Coin, value = 50 };
        GameData.selectedLevel = FindLevel(0, 0);
        MenuRootController.instance.ShowMenu(MenuType.START_LOAD);
        Assert.True(PropSelectedInfo.instance.isCoin);
        Assert.Equal(50f, PropSelectedInfo.instance.coinValue);
        Assert.Equal(-1, GameData.randomPropIndex);
        Assert.True(Until(() => GameStaticData.myRaceManager && GameStaticData.myRaceManager.startRecord));
        Click(Hud<PauseButton>());
        Click(In<RestartButton>(Menu(MenuType.GAME_OPTION)));
        // A restart drops the bonus, so isCoin is false afterwards.
        Assert.False(PropSelectedInfo.instance.isCoin);
    }
}
