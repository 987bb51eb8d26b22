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

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.parent = parent.transform;
        Watched.Add(go);
        return go.AddComponent<T>();
    }

    static GameObject Panel(GameObject parent, string name)
    {
        return Child<Transform>(parent, name).gameObject;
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
        account.LoginDialog = Child<LoginDialogController>(root, "LoginDialog").gameObject;
        account.RegistDialog = Child<RegistDialogController>(root, "RegistDialog").gameObject;
        account.RegistSuccessDialog = Child<RegistSuccessDialog>(root, "RegistSuccessDialog").gameObject;
        account.BindingDialog = Child<BindingDialogController>(root, "BindingDialog").gameObject;
        account.BindingSuccessDialog = Child<BindingSuccessDialog>(root, "BindingSuccessDialog").gameObject;
        account.ForgetPasswordDialog = Child<ForgetPasswordDialogController>(root, "ForgetPasswordDialog").gameObject;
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
        new GameObject("MenuUIManager").AddComponent<MenuUIManager>();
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
