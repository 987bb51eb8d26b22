/*
 * Drives the competition screens end to end. Each test sets up server records with Request, enters
 * the main menu, clicks buttons and runs frames with Host until the expected menu or dialog shows,
 * then checks labels, flags, currency and server answers. Request takes a controller, an action, a
 * JSON argument array, and the account and login time to act as. Other players come from logging
 * in a new device (Raced); the signed-in player uses the username and login time in
 * UserAllInfo.allInfo. Six of the eight tests call EnterWithNickname and then OpenCompetitions, so
 * the summary is on screen with its dialog closed before any card or button is used.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Competitions: the badge, opening them, a competition's details, the leaderboard, entering, the race result,
/// claiming rewards and the prize delivery form.
/// </summary>
public class CompetitionTests : ServerTest
{
    /// <summary>The menu with a nickname set, so that competitions open.</summary>
    void EnterWithNickname()
    {
        // The nickname is written to the client's data before EnterMenu and to the server after
        // it, using the account and login time then found in UserAllInfo.allInfo.
        CommonUtil.SetDataString("NickName", "疾风骑士");
        EnterMenu();
        Request("User", "ChangeNickname", new JArray("疾风骑士", 0), UserAllInfo.allInfo.username, UserAllInfo.allInfo.loginTime);
    }

    /// <summary>Another player's best time in a competition.</summary>
    void Raced(string device, string nickname, int competition, float time)
    {
        // Quick_Login's result is the login time; with the device string as the account, the next
        // two requests make a separate player with a name and one posted time.
        string loginTime = (string)Request("Login", "Quick_Login", new JArray(device))["result"];
        Request("User", "ChangeNickname", new JArray(nickname, 0), device, loginTime);
        Request("Activity", "PostCompetitionInfo", new JArray(competition, time, 3, 0), device, loginTime);
    }

    static void OpenCompetitions()
    {
        Click(In<CompetitionButton>(Menu(MenuType.MAIN)));
        // Allows ten real seconds for the summary to show with no dialog left. The extra frame
        // lets cards made in the frame that ended the wait run Start, which Host.Frame calls at
        // its beginning.
        Assert.True(Host.RunUntil(() => MenuShown(MenuType.COMPETITIONSUMMARY) && !GameData.isShowDialog, 10));
        Host.Frame();
    }

    static ShowCompetitionDetailButton Card(int id)
    {
        // First throws when no card carries that actId, so a missing competition fails the test
        // here.
        return Menu(MenuType.COMPETITIONSUMMARY).GetComponentsInChildren<ShowCompetitionDetailButton>().First(c => c._data.actId == id);
    }

    [Fact]
    public void BadgeCountsTheNewCompetitions()
    {
        EnterMenu();
        CompetitionButton badge = In<CompetitionButton>(Menu(MenuType.MAIN));
        Assert.True(badge.Number.activeSelf);
        Assert.Equal("1", badge.newCompNumLabel.text);
    }

    [Fact]
    public void CompetitionsOpenOnlineWithANickname()
    {
        EnterMenu();
        CompetitionButton button = In<CompetitionButton>(Menu(MenuType.MAIN));
        NeedsNetworkAndNickname(button);
        Click(button);
        Assert.True(Until(() => MenuShown(MenuType.COMPETITIONSUMMARY)));
        Assert.Equal("疾风骑士", UserAllInfo.allInfo.nickname);
        Host.Frame();
        Assert.Equal("城市争霸赛", Menu(MenuType.COMPETITIONSUMMARY).GetComponentsInChildren<ShowCompetitionDetailButton>().Single().competitionName.text);

        // The cached list is emptied and tempComp is left at "1", so the second click is checked
        // to fetch again. The wait passes only when tempComp reads "2", and the one card must
        // still show the same name.
        MenuRootController.instance.BackMenu();
        CompetitionController.instance.tempComp = "1"; // competition 2 arrived after the list was fetched
        CompetitionController.instance.competitions = new CompetitionDatas[0];
        Click(button);
        Assert.True(Until(() => CompetitionController.instance.tempComp == "2"));
        Host.Frame();
        Assert.Equal("城市争霸赛", Menu(MenuType.COMPETITIONSUMMARY).GetComponentsInChildren<ShowCompetitionDetailButton>().Single().competitionName.text);
    }

    [Fact]
    public void ACompetitionsDetailsShowMyRankAndItsRewards()
    {
        EnterWithNickname();
        OpenCompetitions();
        ShowCompetitionDetailButton card = Card(2);
        Assert.Equal("城市争霸赛", card.competitionName.text);
        Assert.True(card.New.activeSelf);
        Click(card);
        // GetDataBool's default of true would fail this check if Comp2New had never been written,
        // so it shows the click stored false.
        Assert.False(card.New.activeSelf);
        Assert.False(CommonUtil.GetDataBool("Comp2New", true));
        Assert.Equal(LevelType.Competition, GameData.selectedLevel.levelType);
        Assert.Equal("Level_City", GameData.selectedLevel.levelScene);
        Assert.True(MenuShown(MenuType.COMPETITIONDETAILS));
        Assert.True(Until(() => !GameData.isShowDialog));
        CompetitionDetailLeftPartController left = In<CompetitionDetailLeftPartController>(Menu(MenuType.COMPETITIONDETAILS));
        // This player has posted no time yet, so myRank shows the unranked label, while the single
        // 300-gold tier is still listed.
        Assert.Equal("未排名", left.myRank.text);
        Assert.Single(left.competitionReward.GetComponentsInChildren<RewardItemPrefab>());
        Assert.Equal("金币 x300", left.competitionReward.GetComponentInChildren<RewardItemPrefab>().reward.text);
        CompetitionRewardScrollViewController tiers = In<CompetitionRewardScrollViewController>(Menu(MenuType.COMPETITIONDETAILS));
        Assert.Equal("金币 x300", tiers.finishGrid.GetComponentInChildren<UILabel>().text);
        Assert.Equal("Top 3", tiers.fatherGrid.GetComponentInChildren<ChildContent>().top.text);
    }

    [Fact]
    public void LeaderboardListsThePlayersTimesInOrder()
    {
        // Two other players post times before this player signs in; 75.25 beats 80.5, so the lower
        // time is listed first.
        Raced("device-7", "雷霆战神", 2, 80.5f);
        Raced("device-8", "追风少女", 2, 75.25f);
        EnterWithNickname();
        OpenCompetitions();
        Click(Card(2));
        Click(In<ShowCompetitionListButton>(Menu(MenuType.COMPETITIONDETAILS)));
        Assert.True(Until(() => MenuShown(MenuType.COMPETITIONLIST) && !GameData.isShowDialog));
        CompetitionListItem[] rows = Menu(MenuType.COMPETITIONLIST).GetComponentsInChildren<CompetitionListItem>();
        Assert.Equal(new[] { "追风少女", "雷霆战神" }, rows.Select(r => r.labName.text));
        // 75.25 seconds is 1 minute and 15.25 seconds, shown as minutes:seconds with two decimals.
        Assert.Equal("01:15.25", rows[0].time.text);
        Assert.Equal("铃木隼", rows[0].motor.text);
        // Other players' times give the signed-in player no rank, because this player has posted
        // none.
        Assert.Equal("未排名", In<CompetitionListController>(Menu(MenuType.COMPETITIONLIST)).myRank.text);
    }

    [Fact]
    public void EnteringACompetitionLeadsToTheGarageAndItsRaceIsPostedWithTheBestTime()
    {
        EnterWithNickname();
        OpenCompetitions();
        Click(Card(2));
        Click(In<SelectCompButton>(Menu(MenuType.COMPETITIONDETAILS)));
        Assert.True(MenuShown(MenuType.LEVEL_INFO));
        Click(In<StartCompetitionButton>(Menu(MenuType.LEVEL_INFO)));
        Assert.True(MenuShown(MenuType.GARAGE));

        MenuRootController.instance.ShowMenu(MenuType.START_LOAD);
        Assert.True(Host.RunUntil(() => GameStaticData.myRaceManager && GameStaticData.myRaceManager.raceState == RaceState.Started, 10));
        Assert.Equal(1, GameStaticData.raceManager.RacePlayers);
        // Four coins are credited to the level before the player is moved to z 990. Frames of 0.1
        // s then run until the competition's end menu shows.
        GameData.selectedLevel.GetCoinCount = 4;
        GameStaticData.inputPlayer.transform.position = new Vector3(0, 0, 990);
        Assert.True(Host.RunUntil(() => MenuShown(MenuType.END_COMP), 10, 0.1f));
        // The 4 in the expected gold is the GetCoinCount set above, which MissionDataCollector
        // must also have counted.
        Assert.True(Until(() => GameData.goldCount == 100 + 4 + 25));
        Assert.Equal(4, MissionDataCollector.coinGetCount);
        // GetPlayerRanking answers with rank, then time. As the only entrant the player ranks 1,
        // and the time must match the level's OverTime to two decimal places.
        Assert.True(Until(() => (int)Request("Activity", "GetPlayerRanking", new JArray(2), UserAllInfo.allInfo.username, UserAllInfo.allInfo.loginTime)["result"][0] == 1));
        float time = (float)Request("Activity", "GetPlayerRanking", new JArray(2), UserAllInfo.allInfo.username, UserAllInfo.allInfo.loginTime)["result"][1];
        Assert.Equal(GameData.selectedLevel.OverTime, time, 2);
        // 129 is the 100 + 4 + 25 gold total checked above; the wait ends when the server's copy
        // shows it under a0.
        Assert.True(Until(() => (int?)ServerCopy()["a0"] == 129));
        Click(In<UI.BackMainButton>(Menu(MenuType.END_COMP)));
        Assert.True(Until(InMenu));
    }

    [Fact]
    public void AFinishedCompetitionsRewardIsGrantedOnce()
    {
        EnterWithNickname();
        // The award of 200 gold and 30 diamonds and a time for competition 1 are posted while the
        // server's clock is held at a fixed day, and then the real clock returns. The next test
        // posts the same time at the real clock and gets no reward row.
        server.Clock = () => new System.DateTime(2025, 12, 31);
        Request("Activity", "GetAward", new JArray(1, 200, 30), UserAllInfo.allInfo.username, UserAllInfo.allInfo.loginTime);
        Request("Activity", "PostCompetitionInfo", new JArray(1, 90f, 0, 1), UserAllInfo.allInfo.username, UserAllInfo.allInfo.loginTime);
        server.Clock = () => System.DateTime.Now;
        OpenCompetitions();
        Click(In<GetRewardButton>(Menu(MenuType.COMPETITIONSUMMARY)));
        Assert.True(Until(() => CompetitionController.instance.hasReward && !GameData.isShowDialog));
        Host.Frame();
        GetCompetitionRewardButton row = In<GetCompetitionRewardButton>(Menu(MenuType.COMPETITIONSUMMARY));
        Assert.Equal("雪原挑战赛", row.competitionName.text);
        Assert.False(row.haveGet.activeSelf);
        Click(row);
        Assert.True(Until(() => DialogShown(DialogType.GetReward)));
        Assert.Equal(200, GameData.goldCount);
        Assert.Equal(30, GameData.diamondCount);
        Assert.True(row.haveGet.activeSelf);
        // A second click after the reward is marked taken leaves gold at 200, so the award is
        // granted only once.
        Click(row);
        Host.Run(0.5f);
        Assert.Equal(200, GameData.goldCount);
    }

    [Fact]
    public void ARaceAfterACompetitionsEndWinsNothing()
    {
        EnterWithNickname();
        // The same time for competition 1 as above, posted at the server's real clock, must leave
        // hasReward false and show no reward rows.
        Request("Activity", "PostCompetitionInfo", new JArray(1, 90f, 0, 1), UserAllInfo.allInfo.username, UserAllInfo.allInfo.loginTime);
        OpenCompetitions();
        Click(In<GetRewardButton>(Menu(MenuType.COMPETITIONSUMMARY)));
        Assert.True(Until(() => !GameData.isShowDialog));
        Host.Frame();
        Assert.False(CompetitionController.instance.hasReward);
        Assert.Empty(Menu(MenuType.COMPETITIONSUMMARY).GetComponentsInChildren<GetCompetitionRewardButton>());
    }

    [Fact]
    public void PrizeDeliveryFetchesThePhoneAndAddressAndOpensTheForm()
    {
        EnterWithNickname();
        // Phone and address are stored on the server first. One frame after the dialog appears,
        // the form's labels must show them, along with the nickname that EnterWithNickname set.
        Request("Address", "PostTelAndAddress", new JArray("13800138000", "北京市海淀区中关村大街一号"), UserAllInfo.allInfo.username, UserAllInfo.allInfo.loginTime);
        OpenCompetitions();
        Click(In<ExchangeCompetitionRewardButton>(Menu(MenuType.COMPETITIONSUMMARY)));
        Assert.True(Until(() => DialogShown(DialogType.ExchangeCompetitionReward)));
        ExchangeRewardInputOKButton form = In<ExchangeRewardInputOKButton>(Dialog(DialogType.ExchangeCompetitionReward));
        Host.Frame();
        Assert.Equal("疾风骑士", form.NickName.label.text);
        Assert.Equal("13800138000", form.TelNum.label.text);
        Assert.Equal("北京市海淀区中关村大街一号", form.Address.label.text);
    }
}
