// The two scenes' objects as the engine would load them: level 0 ("Logo", login and download) and the menu
// scene ("Menu"). Each later part of the game adds the objects its screens look up.
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;

public static class Scenes
{
    /// <summary>The panels, dialogs and menus of the loaded scene, by name, for the host to watch.</summary>
    public static readonly List<GameObject> Watched = new List<GameObject>();

    /// <summary>The game server's address, the setting the first scene's Interface takes.</summary>
    public static string ServerUrl;

    public static void Register(string url)
    {
        ServerUrl = url;
        Host.RegisterLevel(0, "Logo", Logo);
        Host.RegisterLevel(1, LogoController.MenuLevel, Menu);
    }

    /// <summary>A hidden child object.</summary>
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        T child = Part<T>(parent, name);
        child.gameObject.SetActive(false);
        return child;
    }

    /// <summary>A part of a hidden panel, shown with it.</summary>
    static T Part<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>A panel, dialog or menu (hidden until the game shows it), watched by the host.</summary>
    static GameObject Panel(GameObject parent, string name)
    {
        return Watch(Child<Transform>(parent, name)).gameObject;
    }

    static T Watch<T>(T panel) where T : Component
    {
        Watched.Add(panel.gameObject);
        return panel;
    }

    static void Logo()
    {
        Watched.Clear();
        GameObject client = new GameObject("Client");
        client.SetActive(false);
        Client.ClientLogin login = client.AddComponent<Client.ClientLogin>();
        client.AddComponent<UserAllInfo>();
        client.AddComponent<Interface>().AndroidProductURL = ServerUrl;
        login.logoController = client.AddComponent<LogoController>();
        client.AddComponent<NoticeController>();
        client.AddComponent<CompetitionController>();
        client.SetActive(true);

        GameObject root = new GameObject("AccountLogin");
        AccountLoginController account = root.AddComponent<AccountLoginController>();
        account.BackGround = Panel(root, "BackGround");
        account.Loading = Panel(root, "Loading");
        account.ProgressBar = Panel(root, "ProgressBar");
        account.NoConnectTip = Panel(root, "NoConnectTip");
        account.FirstEnterGameTip = Panel(root, "FirstEnterGameTip");
        account.BindingAccountTip = Panel(root, "BindingAccountTip");
        account.BindingCancelDialog = Panel(root, "BindingCancelDialog");
        account.BlockTip = Panel(root, "BlockTip");
        account.LoginDialog = Watch(Child<LoginDialogController>(root, "LoginDialog")).gameObject;
        account.RegistDialog = Watch(Child<RegistDialogController>(root, "RegistDialog")).gameObject;
        account.RegistSuccessDialog = Watch(Child<RegistSuccessDialog>(root, "RegistSuccessDialog")).gameObject;
        account.BindingDialog = Watch(Child<BindingDialogController>(root, "BindingDialog")).gameObject;
        account.BindingSuccessDialog = Watch(Child<BindingSuccessDialog>(root, "BindingSuccessDialog")).gameObject;
        account.ForgetPasswordDialog = Watch(Child<ForgetPasswordDialogController>(root, "ForgetPasswordDialog")).gameObject;
    }

    static void Menu()
    {
        Watched.Clear();
        GameObject dialogRoot = new GameObject("Dialogs");
        DialogRootController dialogs = dialogRoot.AddComponent<DialogRootController>();
        dialogs.dialogs = Panels(dialogRoot, typeof(DialogType));
        GameObject menuRoot = new GameObject("Menus");
        MenuRootController menus = menuRoot.AddComponent<MenuRootController>();
        menus.menus = Panels(menuRoot, typeof(MenuType));
        menus.unClickLayer = Panel(menuRoot, "UnClickLayer");
        new GameObject("SoundManager").AddComponent<SoundManager>();
        new GameObject("BillingManager").AddComponent<BillingManager>();
        Garage();
        UserCentre(dialogs.dialogs, menus.menus);

        GameObject boot = new GameObject("MenuUIManager");
        boot.SetActive(false);
        MenuUIManager manager = boot.AddComponent<MenuUIManager>();
        manager.diamondBuyQueue = new GameObject("DiamondBuyQueue").AddComponent<DiamondBuyQueue>();
        manager.storeBoard = new GameObject("StoreBoard").AddComponent<StoreBoardController>();
        manager.startBoard = new GameObject("StartBoard").AddComponent<StartBoard>();
        manager.propSelectedInfo = PropSelectedInfo;
        manager.randomProp = new GameObject("RandomProp").AddComponent<RandomProp>();
        manager.allMissions = new GameObject("AllMissions").AddComponent<AllMissionsController>();
        boot.SetActive(true);
    }

    static PropSelectedInfo PropSelectedInfo;

    /// <summary>
    /// The user centre's screen and dialogs: the figures, the player header on the main menu, the avatars, the
    /// nickname (a rename costs 10 diamonds), about and feedback on the options menu.
    /// </summary>
    static void UserCentre(GameObject[] dialogs, GameObject[] menus)
    {
        menus[(int)MenuType.USER_CENTER].AddComponent<UserCenterController>();
        menus[(int)MenuType.MAIN].AddComponent<UserInfo>();
        GameObject pictures = dialogs[(int)DialogType.EditUserPicture];
        for (int i = 0; i < 8; i++)
        {
            Part<EditUserPicture>(pictures, "Icon" + i).iconId = i;
        }
        Part<EditUserPictureOKButton>(pictures, "OK");
        GameObject nickname = dialogs[(int)DialogType.EditUserNickname];
        NickNameOKButton ok = Part<NickNameOKButton>(nickname, "OK");
        ok.costInfo = Cost(CostType.Diamond, 10);
        Part<RandomNicknameButton>(nickname, "Random").inputText = ok.nickName;
        dialogs[(int)DialogType.ChangeNicknameConfirm].AddComponent<ChangeNicknameConfirmDialog>();
        Part<AboutInfo>(menus[(int)MenuType.OPTION], "About");
        Part<FeedBackButton>(menus[(int)MenuType.OPTION], "FeedBack");
    }

    static CostInfo Cost(CostType type, int value, string payCode = "")
    {
        return new CostInfo { type = type, value = value, payCode = payCode };
    }

    /// <summary>
    /// The garage as the scene holds it: the 14 motors (their grade and the prices the motor table doesn't hold;
    /// the rest comes from the table), the weapons and the props with their prices.
    /// </summary>
    static void Garage()
    {
        int[] grades = { 0, 0, 1, 1, 1, 2, 2, 3, 3, 3, 4, 4, 4, 5 };
        GameObject garage = new GameObject("MotorShow");
        garage.SetActive(false);
        MotorShowController show = garage.AddComponent<MotorShowController>();
        show.BackupMotors = new GameObject[grades.Length];
        for (int i = 0; i < grades.Length; i++)
        {
            MotorData motor = Part<MotorData>(garage, "Motor" + i);
            motor.motorIndex = i;
            motor.motorGrade = grades[i];
            motor.hiredCost = Cost(CostType.Gold, 300 * (grades[i] + 1));
            motor.allUpdateCost = Cost(CostType.Diamond, 20 * (grades[i] + 1));
            motor.handselCost = Cost(CostType.Diamond, 10 * (grades[i] + 1));
            motor.promoCost = Cost(CostType.Yuan, 6 * (grades[i] + 1), "1" + i.ToString("D2"));
            show.BackupMotors[i] = motor.gameObject;
        }
        garage.SetActive(true);
        MotorIndexPoints points = new GameObject("MotorIndexPoints").AddComponent<MotorIndexPoints>();
        points.points = new UISprite[grades.Length];
        for (int i = 0; i < grades.Length; i++)
        {
            points.points[i] = Part<UISprite>(points.gameObject, "Point" + i);
        }
        new GameObject("MotorCamera").AddComponent<MotorCameraController>();
        MotorPromo promo = new GameObject("MotorPromo").AddComponent<MotorPromo>();
        promo.promoDialog = Watch(Child<MotorPromoDialog>(promo.gameObject, "MotorPromoDialog")).gameObject;

        GameObject weaponRoot = new GameObject("WeaponSelect");
        weaponRoot.SetActive(false);
        WeaponSelectController weapons = weaponRoot.AddComponent<WeaponSelectController>();
        string[] weaponNames = { "靴子", "棒球棍", "链条", "仙人掌" };
        CostInfo[] weaponCosts = { Cost(CostType.Gold, 0), Cost(CostType.Gold, 800), Cost(CostType.Gold, 1500), Cost(CostType.Diamond, 20) };
        weapons.weapons = new WeaponData[weaponNames.Length];
        for (int i = 0; i < weaponNames.Length; i++)
        {
            WeaponData weapon = Part<WeaponData>(weaponRoot, "Weapon" + i);
            weapon.weaponIndex = i;
            weapon.weaponName = weaponNames[i];
            weapon.type = (WeaponType)i;
            weapon.buyCost = weaponCosts[i];
            weapon.damageValue = 10 * (i + 1);
            weapons.weapons[i] = weapon;
        }
        weaponRoot.SetActive(true);

        GameObject propRoot = new GameObject("PropSelected");
        propRoot.SetActive(false);
        PropSelectedInfo = propRoot.AddComponent<PropSelectedInfo>();
        PropSelectedInfo.weaponController = weapons;
        PropType[] types = { PropType.None, PropType.StartSprint, PropType.Reserve, PropType.Shield, PropType.RevivalSprint, PropType.Performance, PropType.Missile };
        float[] values = { 0, 3, 2, 0, 3, 10, 0 };
        CostInfo[] propCosts = { Cost(CostType.Gold, 350), Cost(CostType.Gold, 500), Cost(CostType.Gold, 600), Cost(CostType.Diamond, 5),
            Cost(CostType.Gold, 400), Cost(CostType.Diamond, 8), Cost(CostType.Diamond, 5) };
        PropSelectedInfo.propDatas = new PropData[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            PropData prop = Part<PropData>(propRoot, "Prop" + i);
            prop.propIndex = i;
            prop.propInfo = new PropInfo { type = types[i], value = values[i] };
            prop.buyCost = propCosts[i];
            PropSelectedInfo.propDatas[i] = prop;
        }
        propRoot.SetActive(true);
    }

    /// <summary>One hidden panel per member of the enum, at the member's index.</summary>
    static GameObject[] Panels(GameObject parent, Type names)
    {
        string[] members = Enum.GetNames(names);
        GameObject[] panels = new GameObject[members.Length];
        for (int i = 0; i < members.Length; i++)
        {
            panels[(int)Enum.Parse(names, members[i])] = Panel(parent, members[i]);
        }
        return panels;
    }
}
