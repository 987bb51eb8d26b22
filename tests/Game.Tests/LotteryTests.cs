/*
 * Drives the lottery through its menu and dialogs, working out each draw's price from the gold or
 * diamonds granted and what remains after. OpenLottery shows the menu and waits out the
 * network-waiting dialog, so the free-draw times are in before a test reads them. Draw finds a
 * start button by its object name among the menu's children. Results are read from
 * LotteryController.instance.lotteryAwardDatas and compared with GameData, the saved key and the
 * server copy.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The lottery: its button, tabs, free draws, drawing by the weighted tables, the prize reveal, a motor won, the
/// prize table and the card flip.
/// </summary>
public class LotteryTests : ServerTest
{
    static LotteryStartButton Draw(string name)
    {
        // Inactive children are searched too, so a button is found whichever tab is showing; First
        // throws if no button has that name.
        return Menu(MenuType.LOTTERY).GetComponentsInChildren<LotteryStartButton>(true).First(b => b.name == name);
    }

    /// <summary>The lottery menu opened, with the last free draws fetched.</summary>
    static void OpenLottery()
    {
        MenuRootController.instance.ShowMenu(MenuType.LOTTERY);
        Host.Frame();
        Assert.True(Until(() => !DialogShown(DialogType.NetworkWaiting)));
    }

    /// <summary>A diamond draw whose motor prize (the table's first entry) is made far the most likely.</summary>
    static void DrawWithTheMotorMostLikely(string name)
    {
        // A weight of 100000 on entry 0 dwarfs the others, and the message runs InitProbabilities
        // again so that StartLottery draws with the raised weight.
        LotteryStartButton draw = Draw(name);
        draw.lotteryDatas[0].probabilities = 100000;
        draw.SendMessage("InitProbabilities");
        draw.StartLottery();
    }

    /// <summary>
    /// Unix seconds, the unit of the last-draw times held in UserAllInfo.
    /// </summary>
    static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

    [Fact]
    public void LotteryButtonShowsTheDotWhenAFreeDrawIsDue()
    {
        EnterMenu();
        LotteryButton button = In<LotteryButton>(Menu(MenuType.MAIN));
        Assert.True(button.RedPoint.activeSelf);
        // With both free draws just used the dot goes away; the button refreshes only when the
        // player leaves the main menu and comes back.
        UserAllInfo.allInfo.lastGoldLotteryTime = UserAllInfo.allInfo.lastDiamondLotteryTime = Now();
        MenuRootController.instance.ShowMenu(MenuType.STORE);
        MenuRootController.instance.BackMenu();
        Assert.False(button.RedPoint.activeSelf);
        // A diamond draw made 49 hours ago is due again, so the dot returns.
        UserAllInfo.allInfo.lastDiamondLotteryTime = Now() - 49 * 3600;
        MenuRootController.instance.ShowMenu(MenuType.STORE);
        MenuRootController.instance.BackMenu();
        Assert.True(button.RedPoint.activeSelf);
        Click(button);
        Assert.True(MenuShown(MenuType.LOTTERY));
    }

    [Fact]
    public void TabsOpenTheLotteryOnGoldOrDiamonds()
    {
        EnterMenu();
        LotteryBoardController tabs = Menu(MenuType.LOTTERY).GetComponent<LotteryBoardController>();
        tabs.ShowGold();
        Assert.True(MenuShown(MenuType.LOTTERY));
        // The toggles are read in order, and the gold tab sets the second one.
        Assert.Equal(new[] { false, true }, tabs.toggles.Select(t => t.value));
        tabs.ShowDiamond();
        Assert.Equal(new[] { true, false }, tabs.toggles.Select(t => t.value));
    }

    [Fact]
    public void FreeDrawCountsDownFromTheLastFreeDrawAndTheGrandPrizeIsShown()
    {
        EnterMenu();
        // This request is made before OpenLottery, so the menu's fetch already sees its effect.
        Request("Indiana", "GetIndianaAward", new JArray(new JObject(), 1, true), UserAllInfo.allInfo.username, UserAllInfo.allInfo.loginTime);
        OpenLottery();
        // After 2.5 s the gold countdown reads 23:59:5x, so it counts down 24 hours from the last
        // gold free draw, while the diamond free draw is already due.
        Host.Run(2.5f);
        LotteryController lottery = LotteryController.instance;
        Assert.StartsWith("23:59:5", lottery.GoldFreeCountDown.text);
        Assert.EndsWith("后免费", lottery.GoldFreeCountDown.text);
        Assert.False(lottery.GoldLotteryFree.activeSelf);
        Assert.True(lottery.GoldLottryOne.activeSelf);
        Assert.Equal("可以免费抽一次啦！", lottery.DiamondFreeCountDown.text);
        Assert.True(lottery.DiamondLotteryFree.activeSelf);
        Assert.True(lottery.ChaonengIcon.activeSelf);
    }

    [Fact]
    public void DrawingTakesThePriceGrantsThePrizesAndUsesTheFreeDraw()
    {
        EnterMenu();
        OpenLottery();
        // Offline, a draw stops at the no-connection dialog before any price is checked; online
        // with 0 gold it stops at the gold shortage.
        AndroidJavaClass.NetworkConnected = false;
        Draw("GoldOne").StartLottery();
        Assert.True(DialogShown(DialogType.NoConnection));
        AndroidJavaClass.NetworkConnected = true;
        Draw("GoldOne").StartLottery();
        Assert.True(DialogShown(DialogType.GoldDeficiency));

        Interface.GoldChange(1000);
        Assert.True(Until(() => !DialogShown(DialogType.NetworkWaiting)));
        Draw("GoldOne").StartLottery();
        Assert.True(Until(() => DialogShown(DialogType.LotteryAwardShowDialog)));
        LotteryAwardData prize = (LotteryAwardData)LotteryController.instance.lotteryAwardDatas[0];
        // One gold draw costs 300: 1000 − 300 = 700, plus the coins if the prize was coins.
        int gold = 700 + (prize.awardType == LotteryAwardType.Coin ? prize.count : 0);
        Assert.Equal(gold, GameData.goldCount);
        Assert.Equal(gold, CommonUtil.GetDataInt("GoldCount", 0));
        // The balance is checked in memory, in the saved key and in a0 on the server copy.
        Assert.Equal(gold, (int)ServerCopy()["a0"]);

        // The free draw records its time, and that time is uploaded as t1.
        Draw("GoldFree").StartLottery();
        Assert.True(Until(() => UserAllInfo.allInfo.lastGoldLotteryTime > 0));
        Assert.Equal(UserAllInfo.allInfo.lastGoldLotteryTime, (long)ServerCopy()["t1"]);
    }

    [Fact]
    public void TenDrawsWinAtMostOneMotorTheFirstInOrder()
    {
        EnterMenu();
        OpenLottery();
        // 300 diamonds less 280 for ten draws leaves 20, before any diamond prizes are added back.
        Interface.DiamondChange(300);
        DrawWithTheMotorMostLikely("DiamondTen");
        Assert.True(Until(() => !DialogShown(DialogType.NetworkWaiting)));
        LotteryAwardData[] prizes = LotteryController.instance.lotteryAwardDatas.Cast<LotteryAwardData>().ToArray();
        Assert.Equal(10, prizes.Length);
        // Exactly one motor comes up among the ten; its count holds the motor index, 12, and that
        // motor is unlocked.
        Assert.Equal(12, prizes.Single(p => p.awardType == LotteryAwardType.Motor).count);
        Assert.False(GameData.motorDatas[12].isLock);
        Assert.Equal(20, GameData.diamondCount - prizes.Where(p => p.awardType == LotteryAwardType.Diamond).Sum(p => p.count));
    }

    [Fact]
    public void RevealShowsEachPrizeThenCancelOrTenAgain()
    {
        EnterMenu();
        OpenLottery();
        Interface.GoldChange(6000);
        Draw("GoldTen").StartLottery();
        Assert.True(Until(() => DialogShown(DialogType.LotteryAwardShowDialog)));
        LotteryAwardShowController reveal = Dialog(DialogType.LotteryAwardShowDialog).GetComponent<LotteryAwardShowController>();
        // Four seconds let the reveal place all ten prizes and show its buttons.
        Host.Run(4);
        LotteryAwardDataController[] shown = reveal.LotteryAward.GetComponentsInChildren<LotteryAwardDataController>();
        Assert.Equal(10, shown.Length);
        Assert.NotEqual("", shown[0].Label.text);
        Assert.True(reveal.CancelButton.activeSelf);
        Assert.True(reveal.AgainButton.activeSelf);

        int gold = GameData.goldCount;
        reveal.LotteryTenAgain();
        Assert.True(Until(() => DialogShown(DialogType.LotteryAwardShowDialog)));
        int coins = LotteryController.instance.lotteryAwardDatas.Cast<LotteryAwardData>().Where(p => p.awardType == LotteryAwardType.Coin).Sum(p => p.count);
        // Ten more gold draws cost 2800, and any coins won come back, giving gold − 2800 + coins.
        Assert.Equal(gold - 2800 + coins, GameData.goldCount);
        Host.Run(4);
        reveal.Cancel();
        Assert.False(DialogShown(DialogType.LotteryAwardShowDialog));
        Assert.True(MenuShown(MenuType.LOTTERY));
        // Cancel clears the placed prizes as well as closing the dialog.
        Assert.Empty(reveal.LotteryAward.GetComponentsInChildren<LotteryAwardDataController>());
    }

    [Fact]
    public void AMotorWonIsShownByNameAndGrade()
    {
        EnterMenu();
        OpenLottery();
        Interface.DiamondChange(30);
        DrawWithTheMotorMostLikely("DiamondOne");
        Assert.True(Until(() => DialogShown(DialogType.LotteryGetMotorDialog)));
        LotteryGetMotorDialog won = Dialog(DialogType.LotteryGetMotorDialog).GetComponent<LotteryGetMotorDialog>();
        // Motor 12 is won, shown by name and icon, and unlocked; closing the dialog then shows
        // BianfuIcon in the lottery.
        Assert.Equal("超能", won.motorName.text);
        Assert.Equal("Icon_Motor_12", won.motorSprite.spriteName);
        Assert.False(GameData.motorDatas[12].isLock);
        won.CloseButton();
        Assert.True(LotteryController.instance.BianfuIcon.activeSelf);
    }

    [Fact]
    public void PrizeTableNamesThePrizesAndTheCardFlipsAndReturns()
    {
        EnterMenu();
        OpenLottery();
        LotteryShowController coins = In<LotteryShowController>(Menu(MenuType.LOTTERY));
        Assert.Equal("金币", coins.nameLabel.text);
        // The first prize entry shows 3000 coins, and the sixth shows a count of 3 in its own
        // wording.
        Assert.Equal("x3000", coins.countLabel.text);
        Assert.Equal("3次", Menu(MenuType.LOTTERY).GetComponentsInChildren<LotteryShowController>()[5].countLabel.text);
        ItemLotteryAnimation card = In<ItemLotteryAnimation>(Menu(MenuType.LOTTERY));
        // The flip shows the card's back after 0.8 s and the prize by 3.8 s, ending at x 0.
        card.StartLottery();
        Host.Run(0.8f);
        Assert.True(card.PrizeBG.activeSelf);
        Host.Run(3);
        Assert.True(card.Prize.activeSelf);
        Assert.False(card.PrizeBG.activeSelf);
        Assert.Equal(0f, card.transform.localPosition.x, 3);
    }
}
