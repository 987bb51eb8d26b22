using System.Linq;
using UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The store: tabs, diamond and gold packs, shortage dialogs, gift packs, the first-recharge gift, promotions, a
/// purchase resumed after a top-up, and the balance header. Real money goes through the billing stand-in, which
/// answers unpaid unless the test itself says otherwise.
/// </summary>
public class StoreTests : ServerTest
{
    /// <summary>
    /// Looks under the TopBoard object, including hidden children, for the header's buttons.
    /// </summary>
    static T Top<T>() where T : Component { return GameObject.Find("TopBoard").GetComponentsInChildren<T>(true).First(); }

    /// <summary>The billing answer comes back a frame later, as the Java side's message would.</summary>
    static void Billing() { Host.Frame(); Host.Frame(); }

    [Fact]
    public void StoreTabsOpenTheStoreOnTheirPage()
    {
        EnterMenu();
        Click(Top<OpenDiamondButton>());
        Assert.True(MenuShown(MenuType.STORE));
        // The four toggles are the store's pages; the diamond button opens the first one.
        Assert.Equal(new[] { true, false, false, false }, StoreBoardController.instance.toggles.Select(t => t.value));
        Host.Frame();
        // While the store is open, the header's gold button is disabled; after going back it opens
        // the second page.
        Assert.False(Top<OpenGoldButton>().GetComponent<UIButton>().isEnabled);
        MenuRootController.instance.BackMenu();
        Host.Frame();
        Click(Top<OpenGoldButton>());
        Assert.Equal(new[] { false, true, false, false }, StoreBoardController.instance.toggles.Select(t => t.value));
        Click(Top<StoreButton>());
        Assert.True(StoreBoardController.instance.toggles[2].value);
    }

    [Fact]
    public void DiamondsAreAddedOnlyWhenTheBillingIsPaid()
    {
        EnterMenu();
        StoreBoardController.instance.ShowDiamond();
        // The second diamond pack; unpaid billing shows the wait dialog, then the fail dialog, and
        // no diamonds are added.
        BuyDiamondButton pack = Menu(MenuType.STORE).GetComponentsInChildren<BuyDiamondButton>()[1];
        Click(pack);
        Assert.True(DialogShown(DialogType.BuyWait));
        Billing();
        Assert.True(DialogShown(DialogType.BuyFail));
        Assert.Equal(0, GameData.diamondCount);

        AndroidJavaClass.PayNextBillingForTest();
        Click(pack);
        Billing();
        // A paid pack adds 12 × 20 + 20 = 260 diamonds, saves them locally and marks a recharge,
        // which the server copy shows as a1 and a32.a42.
        Assert.Equal(12 * 20 + 20, GameData.diamondCount);
        Assert.Equal(260, CommonUtil.GetDataInt("DiamondCount", 0));
        Assert.True(GameData.hasRechargeDiamond);
        Assert.True(DialogShown(DialogType.BuySuccess));
        Assert.True(Until(() => (int?)ServerCopy()["a1"] == 260 && (bool?)ServerCopy()["a32"]?["a42"] == true));
    }

    [Fact]
    public void GoldIsBoughtWithDiamondsOrTheShortfallIsShown()
    {
        EnterMenu();
        StoreBoardController.instance.ShowGold();
        BuyGoldButton pack = Menu(MenuType.STORE).GetComponentsInChildren<BuyGoldButton>()[1];
        // With no diamonds, the second gold pack shows the shortage of 30 diamonds.
        pack.BuyGold();
        Assert.True(DialogShown(DialogType.DiamondDeficiency));
        Assert.Equal("30", Dialog(DialogType.DiamondDeficiency).GetComponent<DiamondDeficiencyDialog>().needDiamondCount.text);

        Interface.DiamondChange(50);
        pack.BuyGold();
        Assert.Equal(20, GameData.diamondCount);
        // With 50 diamonds, the pack takes 30 and leaves 20, and gives 30 × 80 + 200 = 2600 gold,
        // which is also saved and uploaded.
        Assert.Equal(30 * 80 + 200, GameData.goldCount);
        Assert.Equal(2600, CommonUtil.GetDataInt("GoldCount", 0));
        Assert.True(Until(() => (int?)ServerCopy()["a0"] == 2600));
    }

    [Fact]
    public void ShortageDialogsShowTheShortfallAndBuyWhatIsMissing()
    {
        EnterMenu();
        // The next motor costs 5000 gold; with none, the gold shortage dialog offers 5400 gold for
        // 60 diamonds.
        MotorShowController.instance.ShowNext();
        BuyMotorButton buy = new GameObject("Buy").AddComponent<BuyMotorButton>();
        buy.BuyMotor();
        GoldDeficiencyDialog gold = Dialog(DialogType.GoldDeficiency).GetComponent<GoldDeficiencyDialog>();
        Assert.Equal("5000", gold.needGoldCount.text);
        Assert.Equal("60", gold.diamondCount.text);
        Assert.Equal("5400", gold.exchangeGoldCount.text);
        Interface.DiamondChange(100);
        // With 100 diamonds, buying the offer leaves 40 diamonds and 5400 gold.
        gold.BuyGold();
        Assert.Equal(5400, GameData.goldCount);
        Assert.Equal(40, GameData.diamondCount);

        // A shortage of 100 diamonds is shown as 6.00 in money.
        UI.DiamondDeficiencyDialog.ShortDiamond = 100;
        DialogRootController.instance.ShowDialog(DialogType.DiamondDeficiency);
        DiamondDeficiencyDialog diamond = Dialog(DialogType.DiamondDeficiency).GetComponent<DiamondDeficiencyDialog>();
        Assert.Equal("6.00", diamond.yuanCount.text);

        DialogRootController.instance.ShowDialog(DialogType.MissileDeficiency);
        Host.Frame();
        MissileDeficiencyDialog missiles = Dialog(DialogType.MissileDeficiency).GetComponent<MissileDeficiencyDialog>();
        Assert.Equal("5 个？", missiles.labMissileCount.text);
        // The missile offer is 5 missiles, and buying it takes 40 diamonds down to 30.
        missiles.BuyMissile();
        Assert.Equal(5, GameData.propDatas[(int)PropType.Missile].propCount);
        Assert.Equal(30, GameData.diamondCount);
        Assert.True(DialogShown(DialogType.BuySuccess));
    }

    [Fact]
    public void GiftPacksGrantTheirContentsOnlyWhenPaid()
    {
        EnterMenu();
        Click(In<BigSpreeButton>(Menu(MenuType.MAIN)));
        Assert.True(DialogShown(DialogType.BigSpree));
        SpreeData big = Dialog(DialogType.BigSpree).GetComponent<SpreeData>();
        Assert.Equal("x399", big.containers[0].countLabel.text);
        // Unpaid, the big pack grants nothing: no diamonds and no prop 6.
        big.CostSpree();
        Billing();
        Assert.True(DialogShown(DialogType.BuyFail));
        Assert.Equal(0, GameData.diamondCount);
        Assert.Equal(0, GameData.propDatas[6].propCount);

        DialogRootController.instance.CloseDialog();
        AndroidJavaClass.PayNextBillingForTest();
        big.CostSpree();
        Billing();
        // Paid, the big pack grants 399 diamonds, 15999 gold, 150 of prop 6 and of weapon 3, and
        // unlocks season 5, and the success dialog replaces the pack dialog.
        Assert.Equal(399, GameData.diamondCount);
        Assert.Equal(15999, GameData.goldCount);
        Assert.Equal(150, GameData.propDatas[6].propCount);
        Assert.Equal(150, GameData.weaponDatas[3].weaponCount);
        Assert.False(GameData.seasonDatas[5].isLock);
        Assert.True(DialogShown(DialogType.SpreeSuccess));
        Assert.False(DialogShown(DialogType.BigSpree));
        SpreeSuccessDialog success = Dialog(DialogType.SpreeSuccess).GetComponent<SpreeSuccessDialog>();
        Assert.Equal("购买成功", success.titleLabel.text);
        Assert.Equal("x15999", success.containers[1].countLabel.text);

        BuySpreeButton bless = Menu(MenuType.STORE).GetComponentsInChildren<BuySpreeButton>(true).First(b => b.spreeType == DialogType.BlessSpree);
        bless.ShowSpree();
        AndroidJavaClass.PayNextBillingForTest();
        Dialog(DialogType.BlessSpree).GetComponent<SpreeData>().CostSpree();
        Billing();
        // The bless pack adds 10 diamonds, 399 to 409, and its store button is then hidden once
        // the page is shown again.
        Assert.Equal(409, GameData.diamondCount);
        StoreBoardController.instance.ShowSpree();
        Host.Frame();
        Assert.False(bless.gameObject.activeSelf);

        MenuRootController.instance.ShowMenu(MenuType.MAIN);
        Click(In<ValueSpreeButton>(Menu(MenuType.MAIN)));
        Assert.True(DialogShown(DialogType.ValueSpree));
    }

    [Fact]
    public void FirstRechargeGiftIsReceivedAfterARechargeOnce()
    {
        EnterMenu();
        StoreBoardController.instance.ShowSpree();
        FirstSpreeButton first = In<FirstSpreeButton>(Menu(MenuType.STORE));
        // Before any recharge, the first-recharge button shows the receive button labelled for
        // recharging and does not open the gift dialog.
        Click(first);
        FirstSpreeReceiveButton receive = In<FirstSpreeReceiveButton>(Dialog(DialogType.FirstSpree));
        Assert.Equal("立刻充值", receive.labText.text);
        Assert.False(DialogShown(DialogType.FirstSpree));

        // Marking a recharge changes the same button to receiving, which grants 288 diamonds and
        // 20 of prop 1.
        Interface.HasRechargeDiamond();
        Click(first);
        Assert.Equal("领取奖励", receive.labText.text);
        Click(receive);
        Assert.Equal(288, GameData.diamondCount);
        Assert.Equal(20, GameData.propDatas[1].propCount);
        Assert.True(GameData.hasBuyFirstSpree);
        Assert.True(DialogShown(DialogType.SpreeSuccess));
        Host.Frame();
        // Once received, the gift's button and its store pack entry are both removed.
        Assert.False(first.gameObject.activeSelf);
        Assert.DoesNotContain(Menu(MenuType.STORE).GetComponentsInChildren<BuySpreeButton>(true), b => b.spreeType == DialogType.FirstSpree);
    }

    [Fact]
    public void PromotionsOfferAMotorThatIsUnlockedWhenPaid()
    {
        EnterMenu();
        StoreBoardController.instance.ShowSpree();
        // Both the store promotion and the garage offer open the coming-soon dialog.
        Click(In<DiamondPromoController>(Menu(MenuType.STORE)));
        Assert.True(DialogShown(DialogType.DiamondPromoComingSoon));
        Click(In<BuyGoldGiveMotorButton>(Menu(MenuType.GARAGE)));
        Assert.True(DialogShown(DialogType.DiamondPromoComingSoon));

        BuyMotorPromoButton promo = new GameObject("Promo").AddComponent<BuyMotorPromoButton>();
        // Motor 7 is offered with 40 diamonds as a gift, and its dialog shows its name and price.
        promo.motorData = MotorShowController.instance.GetMotorDataFromBack(7);
        Host.Frame();
        Assert.Equal("x40", promo.handselLabel.text);
        Click(promo);
        MotorPromoDialog dialog = MotorPromo.instance.promoDialog.GetComponent<MotorPromoDialog>();
        Assert.True(dialog.gameObject.activeSelf);
        Assert.Equal("宝马幻影", dialog.nameLabel.text);
        Assert.Equal("仅需24元", dialog.nowLabel.text);

        BuyMotorButton buy = In<BuyMotorButton>(dialog.gameObject);
        buy.BuyPromoMotor();
        Billing();
        // Unpaid, the motor stays locked; paid, it is unlocked and the 40 diamonds are given.
        Assert.True(GameData.motorDatas[7].isLock);
        AndroidJavaClass.PayNextBillingForTest();
        buy.BuyPromoMotor();
        Billing();
        Assert.False(GameData.motorDatas[7].isLock);
        Assert.Equal(40, GameData.diamondCount);
    }

    [Fact]
    public void APurchaseShortOfDiamondsIsOfferedAgainAfterATopUp()
    {
        EnterMenu();
        while (MotorShowController.instance.SelectedMotor().motorIndex < 5) MotorShowController.instance.ShowNext();
        Interface.DiamondChange(50);
        BuyMotorButton buy = new GameObject("Buy").AddComponent<BuyMotorButton>();
        // The purchase needs a lock tag to update, so one is added before buying.
        buy.motorLockTag = new GameObject("Lock").AddComponent<MotorLockTag>();
        buy.BuyMotor();
        DiamondDeficiencyDialog shortage = Dialog(DialogType.DiamondDeficiency).GetComponent<DiamondDeficiencyDialog>();
        // With 50 diamonds the motor is 70 short, so it costs 120.
        Assert.Equal("70", shortage.needDiamondCount.text);

        AndroidJavaClass.PayNextBillingForTest();
        shortage.BuyDiamond();
        Billing();
        // The top-up adds 6 × 20 = 120, making 170, and the motor is not bought until the confirm
        // dialog's button is clicked.
        Assert.Equal(50 + 6 * 20, GameData.diamondCount);
        Assert.True(DialogShown(DialogType.Confirm));
        Assert.True(GameData.motorDatas[5].isLock);
        Click(In<UIButton>(Dialog(DialogType.Confirm)));
        Assert.False(GameData.motorDatas[5].isLock);
        // The confirmed purchase takes 120 of the 170 diamonds and unlocks motor 5.
        Assert.Equal(170 - 120, GameData.diamondCount);
    }

    [Fact]
    public void APurchasePaidAtOnceIsNotOfferedAgainAfterATopUp()
    {
        EnterMenu();
        Interface.DiamondChange(50);
        StoreBoardController.instance.ShowGold();
        Menu(MenuType.STORE).GetComponentsInChildren<BuyGoldButton>()[1].BuyGold();
        GameObject tile = new GameObject("Missile");
        // The tile is kept inactive until its prop data is set, so it starts up with the missile
        // data in place.
        tile.SetActive(false);
        PropShowController missile = tile.AddComponent<PropShowController>();
        missile.propData = PropSelectedInfo.instance.propDatas[(int)PropType.Missile];
        tile.SetActive(true);
        missile.BuyProp();
        missile.BuyProp();
        // Buying gold leaves 20 diamonds, and the two missile buys leave 15.
        Assert.Equal(15, GameData.diamondCount);

        StoreBoardController.instance.ShowDiamond();
        AndroidJavaClass.PayNextBillingForTest();
        Click(Menu(MenuType.STORE).GetComponentsInChildren<BuyDiamondButton>()[0]);
        Billing();
        // The first diamond pack adds 6 × 20 = 120, but no earlier purchase was left short, so no
        // confirm dialog follows.
        Assert.Equal(15 + 6 * 20, GameData.diamondCount);
        Assert.False(DialogShown(DialogType.Confirm));
    }

    [Fact]
    public void BalanceHeaderShowsGoldAndDiamondsAsTheyChange()
    {
        EnterMenu();
        TopBoardController top = GameObject.Find("TopBoard").GetComponent<TopBoardController>();
        Interface.GoldChange(500);
        Interface.DiamondChange(30);
        // The header labels are checked only after two seconds of running, and the second check
        // shows that they follow a drop in gold as well.
        Host.Run(2);
        Assert.Equal("500", top.goldLabel.text);
        Assert.Equal("30", top.diamondLabel.text);
        Interface.GoldChange(120);
        Host.Run(2);
        Assert.Equal("120", top.goldLabel.text);
    }
}
