/*
 * Drives the multiplayer menus through the ServerTest host, from the lobby to the result screens.
 * Small helpers store a nickname, open the lobby, pick a mode and wait until
 * GameData.MuityplayerInfos is set. The helpers must run in order: StartMatch opens the lobby
 * itself, and Match adds the wait for the infos. Each fact then checks one stage: the lobby's
 * reward tables, the online count against the controller's private hour tables, the mode buttons,
 * matchmaking's level and rivals, the paid results and their server copy, and knockout ranking.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UI;
using UnityEngine;
using Xunit;

/// <summary>
/// Multiplayer: the lobby, the online count, the modes, matchmaking and the results.
/// </summary>
public class MultiplayerTests : ServerTest
{
    /// <summary>
    /// Stores the nickname before entering the menu. The matchmaking test expects this same string
    /// as slot 0's Nickname, and the results test expects the rank text to start with it.
    /// </summary>
    void EnterWithNickname()
    {
        CommonUtil.SetDataString("NickName", "疾风骑士");
        EnterMenu();
    }

    /// <summary>
    /// Clicks the main menu's multiplayer button, then waits, with a limit of 10, for the
    /// multiplayer menu to show with no dialog on top. If the wait runs out, the test fails.
    /// </summary>
    static void OpenLobby()
    {
        Click(In<MuityplayerButton>(Menu(MenuType.MAIN)));
        Assert.True(Host.RunUntil(() => MenuShown(MenuType.MUILTY_PLAYER) && !GameData.isShowDialog, 10));
    }

    /// <summary>The lobby of a mode: its rivals are asked for.</summary>
    static void StartMatch(LevelType mode)
    {
        OpenLobby();
        // Picks the first mode button whose type matches. First throws if no button has that mode.
        Click(Menu(MenuType.MUILTY_PLAYER).GetComponentsInChildren<MultiplayerModeButton>().First(b => b.type == mode));
        // The match menu is shown by hand after the mode click and is not waited on. A caller that
        // needs the rivals must wait, as Match does.
        MenuRootController.instance.ShowMenu(MenuType.MATCH_PALYER);
    }

    static void Match(LevelType mode)
    {
        StartMatch(mode);
        // Matchmaking counts as done once MuityplayerInfos is non-null and no dialog is open.
        Assert.True(Host.RunUntil(() => GameData.MuityplayerInfos != null && !GameData.isShowDialog, 10));
    }

    [Fact]
    public void LobbyOpensOnlineWithANicknameAndItsRewardTables()
    {
        EnterMenu();
        NeedsNetworkAndNickname(In<MuityplayerButton>(Menu(MenuType.MAIN)));
        OpenLobby();
        // The classic mode's rank-1 rewards come in order, gold then diamond, with 600 gold. The
        // results test reuses that 600 in its gold total.
        MultiRewardData[] first = MuiltyplayerController.instance.GetRewardList(LevelType.MultiplayerClassic, 1).ToArray();
        Assert.Equal(new[] { MultiRewardType.Gold, MultiRewardType.Diamond }, first.Select(r => r.type));
        Assert.Equal(600, first[0].count);
        // For knockout rank 2, the second reward is checked only by its sign.
        Assert.Equal("p6", MuiltyplayerController.instance.GetRewardList(LevelType.MultiplayerKnockout, 2)[1].sign);
    }

    [Fact]
    public void OnlineCountFollowsTheHoursTable()
    {
        EnterWithNickname();
        OpenLobby();
        MuiltyplayerBoard board = MuiltyplayerBoard.instance;
        // Splits the label on its two markers and parses the middle piece. The parse throws if the
        // markers are missing.
        int Count() { return int.Parse(board.NowPlayerCount.text.Split(new[] { "[46A3FF]", "[-]" }, System.StringSplitOptions.None)[1]); }
        System.DateTime now = System.DateTime.Now;
        bool weekend = now.DayOfWeek == System.DayOfWeek.Saturday || now.DayOfWeek == System.DayOfWeek.Sunday;
        // Saturday and Sunday read the private weekend table, and any other day reads workingDays.
        // Reflection is needed because both fields are non-public.
        float[] hours = (float[])typeof(MuiltyplayerController).GetField(weekend ? "weekend" : "workingDays",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(MuiltyplayerController.instance);
        int players = MuiltyplayerController.instance.CurrentPlayerCount;
        // The shown count may fall between this hour's factor and the next hour's, so the bounds
        // use the smaller and the larger of the two.
        float low = System.Math.Min(hours[now.Hour], hours[now.Hour + 1]), high = System.Math.Max(hours[now.Hour], hours[now.Hour + 1]);
        // The upper bound allows 20% more than players * high. For example, 1000 players with
        // factors 0.5 and 0.8 give a range of 500 to 960.
        Assert.InRange(Count(), (int)(players * low), (int)(players * high * 1.2f));
    }

    [Fact]
    public void ModesPickTheRaceTypeOrTheCampaign()
    {
        EnterWithNickname();
        OpenLobby();
        Click(Menu(MenuType.MUILTY_PLAYER).GetComponentsInChildren<MultiplayerModeButton>().First(b => b.type == LevelType.MultiplayerKnockout));
        Assert.Equal(LevelType.MultiplayerKnockout, GameData.selectedLevel.levelType);
        // Same, not Equal: the board's own LevelData object becomes the selected level.
        Assert.Same(MuiltyplayerBoard.instance.levelData, GameData.selectedLevel);
        Assert.True(MenuShown(MenuType.GARAGE));
        MenuRootController.instance.BackMenu();
        // The normal mode button leads to the level list, not to the garage.
        Click(In<NormalModeButton>(Menu(MenuType.MUILTY_PLAYER)));
        Assert.True(MenuShown(MenuType.LEVEL));
    }

    [Fact]
    public void MatchmakingPicksATrackTheLapsAndSevenRivalsThenStarts()
    {
        EnterWithNickname();
        StartMatch(LevelType.MultiplayerKnockout);
        MenuRootController.instance.BackMenu(); // left before the rivals arrive
        Host.Run(12);
        // Backing out cancels the match: after 12 more units no infos are set and the loading menu
        // never shows.
        Assert.Null(GameData.MuityplayerInfos);
        Assert.False(MenuShown(MenuType.START_LOAD));
        // Two further backs unwind the menus before Match starts again from the main menu's
        // multiplayer button.
        MenuRootController.instance.BackMenu();
        MenuRootController.instance.BackMenu();
        Match(LevelType.MultiplayerKnockout);
        LevelData level = GameData.selectedLevel;
        // Knockout sets 100 laps and seven AI rivals, which makes eight infos together with the
        // player.
        Assert.Equal(100, level.lapCount);
        Assert.Equal(7, level.aiInfos.Length);
        Assert.StartsWith("Icon_Map_", level.levelMap);
        Assert.Equal(8, GameData.MuityplayerInfos.Length);
        Assert.Equal("疾风骑士", GameData.MuityplayerInfos[0].Nickname);
        // The rivals' nicknames come from this pool. The player holds slot 0, so only the rest are
        // checked.
        string[] names = { "闪电侠客", "夜行者", "赤焰车手", "极速少年", "狂飙旋风", "铁骑无双", "雷霆战神", "追风少女", "飞驰人生" };
        Assert.All(GameData.MuityplayerInfos.Skip(1), p => Assert.Contains(p.Nickname, names));
        // Waits for the level's scene to load and its race manager to start recording, polling
        // every 0.2.
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == level.levelScene && GameStaticData.myRaceManager && GameStaticData.myRaceManager.startRecord, 10, 0.2f));
        Assert.Equal(8, GameStaticData.raceManager.RacePlayers);
    }

    [Fact]
    public void ResultsPayTheRanksRewardsAndExperienceAndPostThem()
    {
        CommonUtil.SetDataBool("isFirstIntoGame", false);
        CommonUtil.SetDataFloat("Player_Level", 10);
        EnterWithNickname();
        Match(LevelType.MultiplayerClassic);
        // Classic has one lap. Moving the bike to z 990 once the race has started lets it finish
        // first.
        Assert.Equal(1, GameData.selectedLevel.lapCount);
        Assert.True(Host.RunUntil(() => GameStaticData.myRaceManager && GameStaticData.myRaceManager.raceState == RaceState.Started, 20, 0.2f));
        GameStaticData.inputPlayer.transform.position = new Vector3(0, 0, 990);
        Assert.True(Host.RunUntil(() => MenuShown(MenuType.MUITYPLAY_RANK), 10, 0.1f));
        Assert.Equal(1, GameData.MuityplayerInfos[0].Rank);
        // The player's recorded Time equals the level's OverTime.
        Assert.Equal(GameData.selectedLevel.OverTime, GameData.MuityplayerInfos[0].Time);
        Assert.StartsWith("1 疾风骑士", In<MuityplayRankBoard>(Menu(MenuType.MUITYPLAY_RANK)).ranking.text);

        Click(In<EnterMuityplayRecordButton>(Menu(MenuType.MUITYPLAY_RANK)));
        Assert.True(MenuShown(MenuType.MUITYPLAY_RECORD));
        Assert.True(Until(() => !GameData.isShowDialog));
        // Gold totals 725: the 600 rank-1 reward plus 100 and 25. Diamonds stand at 10.
        Assert.Equal(600 + 100 + 25, GameData.goldCount);
        Assert.Equal(10, GameData.diamondCount);
        // Player_Level was stored as 10, so the gain of 8 shown on the label gives 18. After two
        // units the level-up panel is active.
        Assert.Equal(18f, UserAllInfo.allInfo.exe);
        MuityplayRecordBoardController board = In<MuityplayRecordBoardController>(Menu(MenuType.MUITYPLAY_RECORD));
        Assert.Equal("EXP + 8", board.labExp.text);
        Host.Run(2);
        Assert.True(board.LevelUp.activeSelf);
        Assert.Equal("Lv.1", board.LeftLevel.text);
        Assert.Equal(2, board.Grid.GetComponentsInChildren<MultiplayRewardItem>().Length);
        // The same 725 is also stored locally under GoldCount.
        Assert.Equal(725, CommonUtil.GetDataInt("GoldCount", 0));
        // In the server copy, a1 reads 10 right away. The a41 value is sent later, which is why it
        // is polled with Until.
        Assert.Equal(10, (int)ServerCopy()["a1"]);
        Assert.True(Until(() => (float?)ServerCopy()["a41"] == 18f));
        Interface.DiamondChange(0); // the race's diamonds are spent
        // Once DiamondChange(0) is sent, the server copy's a1 drops to 0.
        Assert.True(Until(() => (int)ServerCopy()["a1"] == 0));
        board.gameObject.SetActive(false);
        // Hiding and reshowing the board makes it show the results again, now for rank 4.
        // Afterwards a0 matches the gold and a1 stays 0, so the reshow added no diamonds.
        GameData.MuityplayerInfos[0].Rank = 4; // shown again for a rank that pays gold alone
        board.gameObject.SetActive(true);
        Assert.True(Until(() => (int)ServerCopy()["a0"] == GameData.goldCount));
        Assert.Equal(0, (int)ServerCopy()["a1"]);
        Click(board.transform.Find("Back"));
        Assert.True(Until(InMenu));
    }

    [Fact]
    public void AKnockedOutPlayerIsRankedBehindTheRacersStillIn()
    {
        EnterWithNickname();
        Match(LevelType.MultiplayerKnockout);
        Assert.True(Host.RunUntil(() => GameStaticData.myRaceManager && !GameData.selectedLevel.isPrewarm, 40, 0.2f));
        // Moving the bike behind the start and stopping it keeps it last. It is knocked out and
        // finishes ranked 8th, shown with the Label_Num_8 sprite.
        GameStaticData.inputPlayer.transform.position = new Vector3(0, 0, -500);
        GameStaticData.inputPlayer.control.normalTargetSpeed = 0;
        Assert.True(Host.RunUntil(() => GameStaticData.myRaceManager.raceState == RaceState.Finished, 30, 0.2f));
        Assert.Equal(8, GameData.selectedLevel.OverRank);
        Assert.Equal("Label_Num_8", PlayExeMessage.instance.endBoard.GetComponent<EndBoard>().sprRank.spriteName);
    }
}
