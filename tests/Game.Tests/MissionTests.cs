/*
 * Covers missions, the daily sign-in, exchange codes, the prize-address form, events and notices,
 * mostly by seeding saved counters with CommonUtil before EnterMenu and then reading GameData,
 * saved keys and the server copy. Played marks the device as not new, so the seeded counters are
 * kept. Row finds a cumulative mission's row in the mission menu by its index. The sign-in tests
 * move the server's clock or go offline, to show that the day comes from the server. The event
 * test edits the served data file before entering the menu.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UI;
using UnityEngine;
using Xunit;

/// <summary>
/// Missions, the daily sign-in, exchange codes, the prize address, events and notices.
/// </summary>
public class MissionTests : ServerTest
{
    /// <summary>A device that has played before: its saved progress is its own, not replaced by a download.</summary>
    static void Played() { CommonUtil.SetDataBool("isFirstIntoGame", false); }

    static MissionShowController Row(int addUpIndex)
    {
        // Inactive rows are searched too, and rows without mission data are skipped.
        return Menu(MenuType.MISSION).GetComponentsInChildren<MissionShowController>(true).First(r => r.missionData != null && r.missionData.missionIndex == addUpIndex && r.missionData.type == MissionType.Add_Up);
    }

    [Fact]
    public void MissionBadgeCountsMissionsReadyToClaim()
    {
        Played();
        // Three levels passed and 600 coins collected make two missions ready, shown as 2 on the
        // badge.
        CommonUtil.SetDataInt("PassLevelCount", 3);
        CommonUtil.SetDataInt("CoinGetCount", 600);
        EnterMenu();
        MissionButton badge = In<MissionButton>(Menu(MenuType.MAIN));
        Assert.True(badge.tipTag.activeSelf);
        Assert.Equal("2", badge.countLabel.text);
        Click(badge);
        Assert.True(MenuShown(MenuType.MISSION));
    }

    [Fact]
    public void CountersAreKeptAndTheDailyOnesStartAgainEachDay()
    {
        EnterMenu();
        // Each collect adds to the lifetime counter and, for coins, to the daily counter as well.
        MissionDataCollector.CollectCoinGet(50);
        MissionDataCollector.CollectPassLevel(1);
        Assert.Equal(50, CommonUtil.GetDataInt("CoinGetCount", 0));
        Assert.Equal(50, CommonUtil.GetDataInt("DailyCoinGetCount", 0));
        Assert.Equal(1, CommonUtil.GetDataInt("PassLevelCount", 0));

        // With the reward date equal to today's login date the daily counter is kept; setting the
        // day to 0 makes it a new day, so the daily count resets while the lifetime count stays.
        UserAllInfo.allInfo.getrwdyear = UserAllInfo.allInfo.loginYear;
        UserAllInfo.allInfo.getrwdweek = UserAllInfo.allInfo.loginWeekOfYear;
        UserAllInfo.allInfo.getrwdday = UserAllInfo.allInfo.loginDayOfWeek;
        MissionDataCollector.LoadCollectorData();
        Assert.Equal(50, MissionDataCollector.dailyCoinGetCount);
        UserAllInfo.allInfo.getrwdday = 0;
        MissionDataCollector.LoadCollectorData();
        Assert.Equal(0, MissionDataCollector.dailyCoinGetCount);
        Assert.Equal(50, MissionDataCollector.coinGetCount);
    }

    [Fact]
    public void AMissionWhoseCountReachesItsGoalIsDone()
    {
        EnterMenu();
        MissionDataCollector.CollectCoinGet(500);
        // Five levels are passed on both the lifetime and the daily counters.
        foreach (int i in new[] { 1, 2, 3, 4, 5 }) { MissionDataCollector.CollectPassLevel(1); MissionDataCollector.CollectDailyPassLevel(1); }
        MissionDataCollector.CollectBuyProp(5);
        MissionDataCollector.CollectRoller(5);
        MissionDataCollector.CollectSpiral(5);
        MissionDataCollector.CollectKnocked(5);
        AllMissionsController.instance.UpdateAllMissions();
        // Mission 1 is done both in GameData and in the synced user info, while mission 3 is not.
        Assert.Equal(MissionState.Done, GameData.missionDatas[1].state);
        Assert.Equal(MissionState.Done, UserAllInfo.allInfo.missionDatas[1].state);
        Assert.Equal(MissionState.Undone, GameData.missionDatas[3].state);
        Assert.All(GameData.dailyMissionDatas, d => Assert.Equal(MissionState.Done, d.missionData.state));
        // That makes eight missions done in all.
        Assert.Equal(5 + 3, AllMissionsController.instance.DoneCount());
    }

    [Fact]
    public void ClaimingARewardGrantsItAndMovesTheMissionOn()
    {
        Played();
        // Seeding 600 coins and 60 levels passed makes rows 1 and 7 ready to claim.
        CommonUtil.SetDataInt("CoinGetCount", 600);
        CommonUtil.SetDataInt("PassLevelCount", 60);
        EnterMenu();
        MenuRootController.instance.ShowMenu(MenuType.MISSION);
        Host.Frame();
        MissionShowController coins = Row(1);
        Assert.True(coins.receivedButtonGO.activeSelf);
        Assert.True(coins.receivedButton.isEnabled);
        // Mission 1 pays 300 gold and moves up a level, going back to undone for its next goal.
        coins.ReceiveReward();
        Assert.Equal(300, GameData.goldCount);
        Assert.Equal(1, GameData.missionDatas[1].missionLevel);
        Assert.Equal(MissionState.Undone, GameData.missionDatas[1].state);
        Assert.Equal(1, CommonUtil.GetDataInt("Mission1Level", 0));
        // The path runs a28 → mission 1 → a29 level.
        Assert.True(Until(() => (int?)ServerCopy()["a28"]?["1"]?["a29"] == 1));

        MissionShowController champion = Row(7);
        Host.Frame();
        // Mission 7 pays 50 diamonds and is marked received instead of levelling up.
        champion.ReceiveReward();
        Assert.Equal(50, GameData.diamondCount);
        Assert.Equal(MissionState.Received, GameData.missionDatas[7].state);
        Assert.Equal((int)MissionState.Received, CommonUtil.GetDataInt("Mission7State", 0));
    }

    [Fact]
    public void DailySignInGivesTodaysRewardOnceAndCountsTheDay()
    {
        server.Clock = () => System.DateTime.Now.AddDays(7); // the server's date, not the device's, is the game's today
        // Today's date is taken from the server's GetTime reply, and the menu's sign-in follows
        // it.
        JObject today = (JObject)Request("User", "GetTime", new JArray())["result"];
        EnterMenu();
        RewardDialog signIn = In<RewardDialog>(Menu(MenuType.MAIN));
        Assert.Equal("第" + today["week"] + "周签到奖励", signIn.title.text);
        // No day has been signed yet, and only day 1 can be taken.
        Assert.Equal("0", signIn.count.text);
        RewardReceiveButon[] days = signIn.GetComponentsInChildren<RewardReceiveButon>();
        Assert.True(days[0].receviedButton.enabled);
        Assert.False(days[1].receviedButton.enabled);
        // Day 1 pays 500 gold, and a second tap pays nothing more.
        days[0].ReceviedReward();
        Assert.Equal(500, GameData.goldCount);
        Assert.Equal(1, RewardDate.sharedInstance().getLoginCount());
        Assert.False(RewardDate.sharedInstance().isTodayReward());
        days[0].ReceviedReward();
        Assert.Equal(500, GameData.goldCount);
        // On the server copy, a3 is the login count and a5 the week.
        Assert.True(Until(() => (int?)ServerCopy()["a3"] == 1 && (int?)ServerCopy()["a5"] == (int)today["week"]));
        // The daily-mission day is saved as year-week-day, taken from the server's date.
        Assert.Equal(today["year"] + "-" + today["week"] + "-" + today["day"], CommonUtil.GetDataString("DailyMissionDay", ""));
    }

    [Fact]
    public void SignInWithoutTheServersDateGrantsNothing()
    {
        // An online session signs in day 1 first.
        Registered("rider@mail.com", "secret1");
        EmailLogin("rider@mail.com", "secret1");
        Assert.True(Until(MenuReady));
        RewardReceiveButon Day1() { return In<RewardDialog>(Menu(MenuType.MAIN)).GetComponentsInChildren<RewardReceiveButon>()[0]; }
        Day1().ReceviedReward();
        Assert.Equal(500, GameData.goldCount);

        // A restarted offline session finds the day already taken: gold stays at 500, the count
        // stays at 1 and the saved reward date is kept.
        Restart();
        StartOffline();
        Assert.True(Until(MenuReady));
        Day1().ReceviedReward();
        Assert.Equal(500, GameData.goldCount);
        Assert.Equal(1, UserAllInfo.allInfo.loginCount);
        Assert.NotEqual(0, UserAllInfo.allInfo.getrwdyear);

        AndroidJavaClass.NetworkConnected = true;
        for (int start = 0; start < 2; start++) // the first uploads the offline session, without asking the date
        {
            Restart();
            Boot();
            Assert.True(Until(MenuReady));
        }
        // After the second online start the server's date is in, and today's reward still counts
        // as taken, counted once.
        Assert.NotEqual(0, UserAllInfo.allInfo.loginYear);
        Assert.False(RewardDate.sharedInstance().isTodayReward());
        Assert.Equal(1, RewardDate.sharedInstance().getLoginCount());
    }

    [Fact]
    public void ExchangeCodesGrantTheirRewardsOnce()
    {
        EnterMenu();
        Click(In<ExchangeButton>(Menu(MenuType.MAIN)));
        Assert.True(DialogShown(DialogType.ExchangeInput));
        ExchangeInputOKButton ok = In<ExchangeInputOKButton>(Dialog(DialogType.ExchangeInput));
        string Enter(string code)
        {
            ok.exchangeCode.value = code;
            Click(ok);
            // Waits for the network dialog to close before reading the error label; the wait's
            // result is not checked.
            Until(() => !DialogShown(DialogType.NetworkWaiting));
            return ok.labError.text;
        }
        // Offline, the code is not sent and the no-connection dialog opens.
        AndroidJavaClass.NetworkConnected = false;
        Enter("GIFT2026");
        Assert.True(DialogShown(DialogType.NoConnection));
        AndroidJavaClass.NetworkConnected = true;
        DialogRootController.instance.CloseDialog();
        // A blank code shows no error text, and an unknown code shows the wrong-code message.
        Assert.Equal("", Enter(" "));
        Assert.Equal("兑换码错误，请重新输入！", Enter("NOPE"));

        // A valid code grants gold, diamonds, two of prop 6 and weapon 3, and shows one item per
        // reward.
        Enter("GIFT2026");
        Assert.True(DialogShown(DialogType.ExchangeReward));
        Assert.Equal(500, GameData.goldCount);
        Assert.Equal(20, GameData.diamondCount);
        Assert.Equal(2, GameData.propDatas[6].propCount);
        Assert.Equal(1, GameData.weaponDatas[3].weaponCount);
        FinishedRewardItem[] shown = Dialog(DialogType.ExchangeReward).GetComponentsInChildren<FinishedRewardItem>();
        Assert.Equal(4, shown.Length);
        Assert.Equal("金币 x500", shown[0].reward.text);

        DialogRootController.instance.ShowDialog(DialogType.ExchangeInput);
        // The same code entered again is refused as already used.
        Assert.Equal("该兑换码已被使用，请重新输入！", Enter("GIFT2026"));
    }

    [Fact]
    public void PrizeAddressFormChecksEachFieldAndPostsGoodInput()
    {
        EnterMenu();
        // The nickname from the competition data fills the form when it opens.
        CompetitionController.instance.telAndAddress.nickname = "疾风骑士";
        DialogRootController.instance.ShowDialog(DialogType.ExchangeCompetitionReward);
        ExchangeRewardInputOKButton form = In<ExchangeRewardInputOKButton>(Dialog(DialogType.ExchangeCompetitionReward));
        Host.Frame();
        Assert.Equal("疾风骑士", form.NickName.label.text);
        // Fills a field through its label's text and colour rather than the input's value.
        void Type(UIInput input, string text) { input.label.text = text; input.label.color = Color.white; }
        // Each field is checked in turn: a one-character name, a name the form limits, a
        // five-digit phone, then a short address.
        Type(form.NickName, "疾");
        Click(form);
        Assert.True(form.NickNameErrorLabel.activeSelf);
        Type(form.NickName, "管理员小王");
        Click(form);
        Assert.True(form.NickNameLimitedLabel.activeSelf);
        Type(form.NickName, "疾风骑士");
        Type(form.TelNum, "12345");
        Click(form);
        Assert.True(form.TelNumErrorLabel.activeSelf);
        Type(form.TelNum, "13800138000");
        Type(form.Address, "短地址");
        Click(form);
        Assert.True(form.AddressErrorLabel.activeSelf);
        Type(form.Address, "北京市海淀区中关村大街一号");
        // Good input closes the form and uploads the phone number.
        Click(form);
        Assert.True(Until(() => !DialogShown(DialogType.ExchangeCompetitionReward)));
        Assert.Equal("13800138000", (string)ServerCopy()["phone"]);
    }

    [Fact]
    public void EventsListTheirGoalsAndCountProgress()
    {
        // The operator gives the event a third goal: two competition plays.
        JObject data = JObject.Parse(File.ReadAllText(DataFile));
        ((JArray)data["events"][0]["child"]).Add(new JObject { { "type", "5" }, { "counts", "2" }, { "award", "0/100" } });
        // The edited data is written beside the state file, served, then deleted.
        File.WriteAllText(statePath + ".data", data.ToString());
        Serve(statePath + ".data");
        File.Delete(statePath + ".data");
        EnterMenu();
        // Half a second lets the event list be built.
        Host.Run(0.5f);
        // Single throws unless exactly one event is listed.
        ActivityController row = ActivityCenterController.instance.GetComponentsInChildren<ActivityController>().Single();
        ChildActivityController detail = row.childActivityController;
        Assert.Equal("活动期间完成目标即可领取奖励。", detail.ActivityDescription.text);
        Assert.Equal(3, detail.ChildShowMessages.Length);
        Assert.Equal("解锁关卡 1", detail.ChildShowMessages[0].ChildRequirement.text);
        Assert.Equal("未达到", detail.ChildShowMessages[0].ButtonShowLabel.text);
        Assert.Equal(2, detail.ChildShowMessages[0].childRewards.Length);
        Assert.Equal("X500", detail.ChildShowMessages[0].childRewards[0].Label.text);

        Interface.DiamondChange(10);
        // Unlocking season 0's levels 1 and 2 at 5 diamonds each uses the 10 given and meets the
        // first two goals.
        foreach (LevelData level in Object.FindObjectOfType<SeasonShowController>().seasons[0].GetComponentsInChildren<LevelData>().Skip(1).Take(2))
        {
            GameData.selectedLevel = level;
            MenuRootController.instance.ShowMenu(MenuType.LEVEL_INFO);
            Click(In<UnLockLevelButton>(Menu(MenuType.LEVEL_INFO)));
        }
        Assert.Equal(new[] { true, true, false }, row.ReachConditionActivities);
        // Two competition plays meet the third goal's count of 2.
        ActivityCenterController.instance.ActivityRequiremntCountChange(ActivityRequirementType.CompetitionPlayCount, 1);
        ActivityCenterController.instance.ActivityRequiremntCountChange(ActivityRequirementType.CompetitionPlayCount, 1);
        Assert.True(row.ReachConditionActivities[2]);
        // The row's buttons change only when UpdateChildActivity is called.
        row.UpdateChildActivity();
        Assert.Equal("领取", detail.ChildShowMessages[0].ButtonShowLabel.text);
        Assert.Equal("领取", detail.ChildShowMessages[1].ButtonShowLabel.text);

        // The reward dialog is built inactive with its grid and rewards set first, as Button does,
        // and it lays out both rewards once enabled.
        GameObject rewardDialog = new GameObject("Rewards");
        rewardDialog.SetActive(false);
        ActivityRewardDialog rewards = rewardDialog.AddComponent<ActivityRewardDialog>();
        rewards.Grid = new GameObject("Grid").AddComponent<UIBetterGrid>().gameObject;
        rewards.ShowRewards = detail.ChildShowMessages[0].childRewards;
        rewardDialog.SetActive(true);
        Assert.Equal(2, rewards.Grid.GetComponentsInChildren<FinishedRewardItem>().Length);
    }

    [Fact]
    public void NoticesAreListedOpenedAndNoLongerNew()
    {
        EnterMenu();
        ShowNoticeInfoButton notices = In<ShowNoticeInfoButton>(Menu(MenuType.MAIN));
        // There is one new notice; opening it selects notice 1, saves it as not new and hides the
        // count.
        Assert.True(notices.Number.activeSelf);
        Assert.Equal("1", notices.NewNoticeInfoNum.text);
        Click(notices);
        Assert.True(Until(() => DialogShown(DialogType.NoticeInfo)));
        Host.Frame();
        Host.Frame();
        NoticeInfoDialogController dialog = NoticeInfoDialogController.instance;
        Assert.Equal("欢迎来到游戏！", dialog.content.text);
        Assert.Equal(1, NoticeController.instance.selectedID);
        Assert.False(notices.Number.activeSelf);
        Assert.False(CommonUtil.GetDataBool("Notice1New", true));
        Click(In<CloseNoticeInfoButton>(Dialog(DialogType.NoticeInfo)));
        Assert.False(DialogShown(DialogType.NoticeInfo));

        bool asked = false;
        // Asking again reports that notices exist but none is new; the callback's flag is polled
        // until it is set.
        Interface.GetNewNoticeID(false, done => asked = done);
        Assert.True(Until(() => asked));
        Assert.True(NoticeController.instance.hasNotice);
        Assert.False(NoticeController.instance.hasNewNotice);
    }
}
