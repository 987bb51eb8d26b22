/*
 * Exercises the garage screens through the game's static singletons: MotorShowController for the
 * chosen motor, Interface for gold, diamonds and counts, and CommonUtil for saved keys. Widgets
 * are built on the fly with Button, so their fields are set before Unity wakes them, and most
 * tests begin with EnterMenu so the controllers they reach already exist. Purchases are checked
 * three ways: in GameData, in the saved key, and in a polled server copy read by short JSON keys.
 * Each asserted balance follows from the amount granted and what remains, so each test also fixes
 * a price.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The garage: the motor table, browsing, buying, hiring and upgrading motors, props and weapons.
/// </summary>
public class GarageTests : ServerTest
{
    /// <summary>A screen's button or widget as the scene holds it: its fields set before it wakes.</summary>
    static T Button<T>(GameObject parent = null, System.Action<T> fields = null) where T : Component
    {
        // Building the object inactive holds back Awake and OnEnable of the added component until
        // SetActive(true), so the fields callback runs first; a widget that reads its type when it
        // wakes would otherwise wake with the default.
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        // Parenting happens before the component is added and woken, so the child is already in
        // place when its start-up code runs.
        if (parent != null) go.transform.parent = parent.transform;
        T button = go.AddComponent<T>();
        if (fields != null) fields(button);
        go.SetActive(true);
        return button;
    }

    /// <summary>
    /// Read afresh on every use, so it follows ShowNext and purchases without caching anything.
    /// </summary>
    static MotorData Selected { get { return MotorShowController.instance.SelectedMotor(); } }

    /// <summary>
    /// Only steps forward with ShowNext, so the current index must be at or below the target; from
    /// motor 0 after EnterMenu, Select(1) calls ShowNext once.
    /// </summary>
    static void Select(int motorIndex)
    {
        while (Selected.motorIndex < motorIndex) MotorShowController.instance.ShowNext();
    }

    [Fact]
    public void MotorTableLoadsCostMotorAndUnitRowsInOrderWithTheirTypes()
    {
        // Init runs twice in this test, and the second run must still leave 14 motors rather than
        // adding another 14.
        new MotorInfo().Init();
        MotorInfo.datamanager data = MotorInfo.datamanager.Ins();
        // Cost ids must equal their list positions 0, 1, 2 and so on, which is what lets
        // motorList[7].unLockCost be the very object at costList[7].
        Assert.Equal(Enumerable.Range(0, data.costList.Count), data.costList.Select(c => c.costId));
        Assert.Equal(CostType.Yuan, data.costList[13].type);
        Assert.Equal("013", data.costList[13].payCode);
        Assert.Equal(14, data.motorList.Count);
        Assert.Equal(MotorType.BaoMa, data.motorList[7].motorType);
        Assert.Same(data.costList[7], data.motorList[7].unLockCost);
        // 14 motors × 4 unit types × 6 grades = 336 unit rows.
        Assert.Equal(14 * 4 * 6, data.unitList.Count);
        // Rows are ordered by motor, then unit type, then grade: motor 7's engine at grade 1 sits
        // at (7·4 + Engine)·6 + 1.
        MotorInfo.motorunitinfo engine1 = data.unitList[(7 * 4 + (int)MotorUnitType.Engine) * 6 + 1];
        Assert.Equal(MotorUnitType.Engine, engine1.type);
        Assert.Equal(134f, engine1.unitValue);
        Assert.Equal(CostType.Diamond, engine1.buyCost.type);

        new MotorInfo().Init();
        Assert.Equal(14, MotorInfo.datamanager.Ins().motorList.Count);
    }

    [Fact]
    public void BrowsingShowsTheSelectedMotorsFigures()
    {
        EnterMenu();
        Click(Button<GarageButton>());
        Assert.True(MenuShown(MenuType.GARAGE));
        MotorViewButton view = Button<MotorViewButton>();
        view.showController = MotorShowController.instance;
        view.rootController = MenuRootController.instance;
        TopMotorInfoController top = Button<TopMotorInfoController>();
        UpdateUnitLabel label = Button<UpdateUnitLabel>();
        label.type = MotorUnitType.Engine;
        MotorUnitProgressBar bar = Button<MotorUnitProgressBar>(null, b => b.type = MotorUnitType.Engine);
        UpdateUnitInfo unitInfo = Button<UpdateUnitInfo>(null, b => b.type = MotorUnitType.Engine);
        // One frame lets each widget's start-up code fill its labels.
        Host.Frame();
        Assert.Equal("速度", unitInfo.labName.text);
        Assert.Equal("豪爵铃木", top.nameLabel.text);

        // A press at x 300 dragged to x 200 is a leftward swipe of 100 pixels, and the test
        // expects it to move from motor 0 to motor 1.
        Input.PressMouse(0, new Vector3(300, 100));
        Host.Frame();
        Input.mousePosition = new Vector3(200, 100);
        Host.Frame();
        Input.ReleaseMouse(0);
        // Releasing the press on the view is what ends the drag for the UI.
        UICamera.Press(view.gameObject, false);
        Host.Frame();
        Assert.Equal(1, GameData.selectedMotor.motorIndex);
        Assert.Equal("力帆火刃", top.nameLabel.text);
        // These are motor 1's engine figures at its current grade and after one more upgrade.
        Assert.Equal("100", label.beforeLabel.text);
        Assert.Equal("104", label.afterLabel.text);
        // Three seconds let the bar animate to 100 on a scale of 190, about 0.53.
        Host.Run(3);
        Assert.Equal(100f / 190, bar.currentBar.value, 2);

        // A click without a drag opens the motor view.
        Click(view);
        Assert.True(MenuShown(MenuType.MOTOR_VIEW));
    }

    [Fact]
    public void BuyingAMotorTakesItsPriceUnlocksItAndPostsIt()
    {
        EnterMenu();
        Select(1);
        BuyMotorButton buy = Button<BuyMotorButton>();
        buy.motorLockTag = Button<MotorLockTag>(buy.gameObject);
        // 3000 gold is short of the price; 3000 + 10000 − 8000 leaves 5000, so this motor costs
        // 8000.
        Interface.GoldChange(3000);
        Click(buy);
        Assert.True(DialogShown(DialogType.GoldDeficiency));
        // A failed buy leaves the lock as it was.
        Assert.True(GameData.motorDatas[1].isLock);

        Interface.GoldChange(10000);
        Click(buy);
        Assert.Equal(5000, GameData.goldCount);
        Assert.False(Selected.isLock);
        // The unlock is saved under Motor1Lock; the default true comes back only if nothing was
        // saved.
        Assert.False(CommonUtil.GetDataBool("Motor1Lock", true));
        Assert.True(MenuShown(MenuType.MOTOR_VIEW));
        // The server copy is polled with Until, since the upload can land after the click returns:
        // a13 is keyed by motor index, and a14 holds that motor's lock.
        Assert.True(Until(() => ServerCopy()["a13"]?["1"]?["a14"]?.Value<bool>() == false));
    }

    [Fact]
    public void HiringAMotorPaysTheHireAndCountsIt()
    {
        EnterMenu();
        Select(1);
        Interface.GoldChange(1000);
        HireMotorButton hire = Button<HireMotorButton>();
        Click(hire);
        // 1000 − 700 puts the hire at 300 gold; once hired, motor 1 can race, so the start button
        // shows.
        Assert.Equal(700, GameData.goldCount);
        Assert.True(GameData.motorDatas[1].isHired);
        Assert.Equal(1, GameData.motorDatas[1].hiredTimes);
        Assert.True(StartBoard.instance.goStartButton.activeSelf);
    }

    [Fact]
    public void UpgradingAUnitRaisesItsGradeUntilTheTop()
    {
        EnterMenu();
        Interface.GoldChange(100000);
        UpdateUnitButton upgrade = Button<UpdateUnitButton>();
        upgrade.type = MotorUnitType.Engine;
        Host.Frame();
        // Going from grade 0 to 1 costs 400, and 100000 − 400 leaves 99600.
        Assert.Equal("400", upgrade.costLabel.text);
        upgrade.UpdateUnit();
        MotorUnit engine = Selected.motorUnits[(int)MotorUnitType.Engine];
        Assert.Equal(1, engine.unitGrade);
        Assert.Equal(99600, GameData.goldCount);
        // The new grade is saved under Motor0Unit1, and after one grade the engine value reads
        // 104.
        Assert.Equal(1, CommonUtil.GetDataInt("Motor0Unit1", 0));
        Assert.Equal(104f, Selected.CurrentEngineValue);

        // Four more upgrades take the grade from 1 to 5, the top, with a frame before each so the
        // button refreshes its state.
        for (int i = 0; i < 4; i++)
        {
            Host.Frame();
            upgrade.UpdateUnit();
        }
        Host.Frame();
        Assert.Equal(5, engine.unitGrade);
        // At the top grade the upgrade button hides and the max tag shows instead.
        Assert.False(upgrade.updateButton.gameObject.activeSelf);
        Assert.True(upgrade.maxTag.activeSelf);
        // The path runs a13 → motor 0 → a18 units → unit 1 → a19 grade on the server copy.
        Assert.True(Until(() => ServerCopy()["a13"]?["0"]?["a18"]?["1"]?["a19"]?.Value<int>() == 5));
    }

    [Fact]
    public void UpgradingAllUnitsTakesTheDiamondsAndTopsEveryUnit()
    {
        EnterMenu();
        Interface.DiamondChange(100);
        AllUpdateMotorButton all = Button<AllUpdateMotorButton>();
        Host.Frame();
        // OnClick is called directly rather than through Click.
        all.OnClick();
        // 100 − 80 puts the full upgrade at 20 diamonds, and every unit of motor 0 reaches grade
        // 5.
        Assert.Equal(80, GameData.diamondCount);
        Assert.True(Selected.isAllUpdate());
        Assert.All(GameData.motorDatas[0].motorUnits, u => Assert.Equal(5, u.unitGrade));
    }

    [Fact]
    public void UpgradeTipAndButtonsLeadToTheUpgradeMenu()
    {
        EnterMenu();
        // Forcing the tip on keeps the test independent of whatever the menu set it to.
        GameData.isUpdateTipSee = true;
        UpdateTipNoSeeButton tip = Button<UpdateTipNoSeeButton>();
        Host.Frame();
        Assert.True(tip.tipTag.activeSelf);
        Click(tip);
        Host.Frame();
        Assert.False(GameData.isUpdateTipSee);
        Assert.False(tip.tipTag.activeSelf);

        Select(1);
        // Motor 1 is still locked here, so its upgrade button is disabled, yet the max-upgrade
        // button still opens the upgrade menu.
        UpdateMotorButton locked = Button<UpdateMotorButton>();
        Assert.False(locked.uiButton.isEnabled);
        Click(Button<UpdateMaxMotorButton>());
        Assert.True(MenuShown(MenuType.MOTOR_UPDATE));
    }

    [Fact]
    public void PropShopGivesTheFreePropThenSellsForGoldAndDiamonds()
    {
        EnterMenu();
        // Builds the shop row for one prop and gives it a frame to fill its labels.
        PropShowController Shop(int index)
        {
            PropShowController shop = Button<PropShowController>(null, b => b.propData = PropSelectedInfo.instance.propDatas[index]);
            Host.Frame();
            return shop;
        }
        PropShowController sprint = Shop(1);
        Assert.Equal("免费", sprint.labBuyBtn.text);
        // The first sprint prop is free: it adds one, clears isFree and switches the button text
        // from the free wording to the buy wording.
        sprint.BuyProp();
        Assert.Equal(1, GameData.propDatas[1].propCount);
        Assert.False(GameData.propDatas[1].isFree);
        Assert.Equal("购买", sprint.labBuyBtn.text);

        // With 0 gold the paid buy fails; after 600 gold it leaves 100, so a sprint costs 500.
        sprint.BuyProp();
        Assert.True(DialogShown(DialogType.GoldDeficiency));
        Interface.GoldChange(600);
        sprint.BuyProp();
        Assert.Equal(2, GameData.propDatas[1].propCount);
        Assert.Equal(100, GameData.goldCount);
        Assert.Equal(2, CommonUtil.GetDataInt("Prop1Count", 0));

        // The missile, prop 6, also starts with a free one; the second buy fails on diamonds, and
        // 7 − 5 leaves 2, so a missile costs 5 diamonds.
        PropShowController missile = Shop(6);
        missile.BuyProp();
        missile.BuyProp();
        Assert.True(DialogShown(DialogType.DiamondDeficiency));
        Interface.DiamondChange(7);
        missile.BuyProp();
        Assert.Equal(2, GameData.propDatas[6].propCount);
        Assert.Equal(2, GameData.diamondCount);
        Assert.True(Until(() => ServerCopy()["a7"]?["6"]?["a8"]?.Value<int>() == 2));
    }

    [Fact]
    public void PropsTakenIntoARaceAreUsedOnceAndPropsCanBeGiven()
    {
        EnterMenu();
        // Gives one of prop 1 and two of prop 3 before the race.
        Interface.PropCountChange(1, 1);
        Interface.PropCountChange(3, 2);
        // Taking props into the race uses one of each held: prop 1 goes from 1 to 0 and prop 3
        // from 2 to 1, which sets the sprint and shield flags and leaves reserve off.
        PropSelectedInfo.instance.InitSeletedProps();
        Assert.True(PropSelectedInfo.instance.isStartSprint);
        Assert.Equal(3f, PropSelectedInfo.instance.startSprintTime);
        Assert.True(PropSelectedInfo.instance.isShield);
        Assert.False(PropSelectedInfo.instance.isReserve);
        Assert.Equal(0, GameData.propDatas[1].propCount);
        Assert.Equal(1, CommonUtil.GetDataInt("Prop3Count", 0));

        // Giving two shields adds to the one still held, 1 + 2 = 3, so Shield is prop 3.
        PropSelectedInfo.instance.AddPropsCount(PropType.Shield, 2, true);
        Assert.Equal(3, GameData.propDatas[3].propCount);
    }

    [Fact]
    public void WeaponsAreBoughtAndTheSelectionFollowsWhatIsOwned()
    {
        EnterMenu();
        WeaponButton button = Button<WeaponButton>();
        button.rootController = MenuRootController.instance;
        button.selectController = WeaponSelectController.instance;
        Host.Frame();
        // With only the first weapon owned, the button shows that weapon's icon.
        Assert.Equal("Icon_Weapon_Boots_Small", button.iconUI.spriteName);
        Click(button);
        Assert.True(MenuShown(MenuType.WEAPON));

        Interface.GoldChange(1000);
        GameData.weaponShowIndex = 1;
        // Weapon 1 costs 800, since 1000 − 800 leaves 200; buying it also moves the selection, so
        // the button shows the new icon after a frame.
        WeaponSelectController.instance.BuySelectedWeapon();
        Assert.Equal(1, GameData.weaponDatas[1].weaponCount);
        Assert.Equal(200, GameData.goldCount);
        Host.Frame();
        Assert.Equal("Icon_Weapon_Bat_Small", button.iconUI.spriteName);

        // Setting weapon 1's count to 0 makes the selection fall back to weapon 0 on the next
        // frame.
        Interface.WeaponCountChange(1, 0);
        Host.Frame();
        Assert.Equal(0, GameData.weaponShowIndex);
        Assert.Same(WeaponSelectController.instance.weapons[0], GameData.selectedWeapon);
    }

    [Fact]
    public void AttackModeAndTheTypeInfoFollowTheSettingsAndTheMenu()
    {
        EnterMenu();
        ChangeButton change = Button<ChangeButton>();
        // The label starts on the auto setting; one click switches to manual, shows the attack
        // button and saves isAutoAttack as false.
        Assert.Equal("自动", change.showLabel.text);
        Click(change);
        Assert.Equal("手动", change.showLabel.text);
        Assert.True(change.attackButton.activeSelf);
        Assert.False(CommonUtil.GetDataBool("isAutoAttack", true));

        // The type info label names whichever menu is showing now.
        MenuRootController.instance.ShowMenu(MenuType.STORE);
        TypeInfoController info = Button<TypeInfoController>();
        Assert.Equal("商城", info.typeInfo.text);
    }
}
