using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UI;
using UnityEngine;
using Xunit;

/// <summary>
/// A fresh install of the game against a fresh game server stand-in on this machine, with the example's scenes.
/// </summary>
public abstract class ServerTest : GameTest
{
    protected readonly string statePath = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid() + ".json");
    protected GameServer.Server server;

    /// <summary>The operator data that the example and the tests share.</summary>
    protected static readonly string DataFile = Path.Combine(AppContext.BaseDirectory, "data.json");

    protected ServerTest()
    {
        AndroidJavaClass.NetworkConnected = true;
        SystemInfo.deviceUniqueIdentifier = "device-1";
        Serve(DataFile);
    }

    /// <summary>A server stand-in with this operator data, in place of the one running; the game is pointed at it.</summary>
    protected void Serve(string dataFile)
    {
        server?.Stop();
        server = new GameServer.Server(statePath, dataFile);
        Scenes.Register("http://127.0.0.1:" + server.Start(0) + "/");
    }

    /// <summary>Starts the game: the first scene is loaded.</summary>
    protected static void Boot()
    {
        Scenes.Register(Scenes.ServerUrl);
        Host.LoadLevel(0);
    }

    /// <summary>Another device: its own PlayerPrefs and device id.</summary>
    protected void NewInstall(string device)
    {
        Host.Reset();
        SystemInfo.deviceUniqueIdentifier = device;
        PlayerPrefs.FilePath = Path.Combine(NewDeviceFolder(), "prefs.json");
        GameData.Clear();
    }

    /// <summary>Starts the game and plays as this device's guest until the menu scene is up and its first requests answered.</summary>
    protected static void EnterMenu()
    {
        Boot();
        Host.RunUntil(() => Account.LoginDialog.activeSelf, 10);
        Account.LoginDialog.GetComponent<LoginDialogController>().QuicklyLogin();
        Host.RunUntil(MenuReady, 10);
    }

    /// <summary>The menu scene is up, its screens built and no dialog of the start is showing.</summary>
    protected static bool MenuReady() { return InMenu() && MenuUIManager.isLoadUIFinished && !GameData.isShowDialog; }

    protected static GameObject Dialog(DialogType type) { return DialogRootController.instance.dialogs[(int)type]; }

    protected static GameObject Menu(MenuType type) { return MenuRootController.instance.menus[(int)type]; }

    /// <summary>The first component of this kind on a panel or below it, shown or not.</summary>
    protected static T In<T>(GameObject panel) where T : Component { return panel.GetComponentsInChildren<T>(true).First(); }

    protected static bool MenuShown(MenuType type)
    {
        return MenuRootController.instance.menus[(int)type].activeSelf;
    }

    protected static AccountLoginController Account { get { return AccountLoginController.instance; } }

    protected static bool Until(Func<bool> done) { return Host.RunUntil(done, 10); }

    protected static bool InMenu() { return Application.loadedLevelName == LogoController.MenuLevel; }

    protected static bool DialogShown(DialogType type)
    {
        return DialogRootController.instance.dialogs[(int)type].activeSelf;
    }

    /// <summary>A request made straight to the server, as another device would.</summary>
    protected JObject Request(string m, string a, JArray p, string username = "", string loginTime = "")
    {
        return JObject.Parse(server.Handle(new JObject { { "M", m }, { "A", a }, { "P", p }, { "username", username }, { "loginTime", loginTime } }.ToString()));
    }

    /// <summary>
    /// A button that opens an online screen: offline it shows NoConnection; without a nickname, the nickname
    /// dialog. Then the player has a nickname on the server.
    /// </summary>
    protected void NeedsNetworkAndNickname(Component button)
    {
        AndroidJavaClass.NetworkConnected = false;
        Click(button);
        Assert.True(DialogShown(DialogType.NoConnection));
        AndroidJavaClass.NetworkConnected = true;
        DialogRootController.instance.CloseDialog();
        Click(button);
        Assert.True(Until(() => DialogShown(DialogType.EditUserNickname)));
        Request("User", "ChangeNickname", new JArray("疾风骑士", 0), UserAllInfo.allInfo.username, UserAllInfo.allInfo.loginTime);
        DialogRootController.instance.Clear();
    }

    /// <summary>The player's data as the server holds it (short keys).</summary>
    protected JObject ServerCopy()
    {
        return (JObject)Request("User", "GetAllInfo", new JArray(), UserAllInfo.allInfo.username, UserAllInfo.allInfo.loginTime)["result"];
    }

    /// <summary>An e-mail account on the server; returns its [username, loginTime].</summary>
    protected JArray Registered(string email, string password)
    {
        return (JArray)Request("Login", "Register", new JArray(email, StringEncryption.GetMd5_16(password)))["result"];
    }

    /// <summary>The e-mail login as the player fills it in.</summary>
    protected static LoginDialogController TypeLogin(string email, string password)
    {
        LoginDialogController dialog = Account.LoginDialog.GetComponent<LoginDialogController>();
        dialog.Account.value = email;
        dialog.Password.value = password;
        dialog.Login();
        return dialog;
    }

    /// <summary>Starts the game and logs in with an e-mail account through the login dialog.</summary>
    protected static void EmailLogin(string email, string password)
    {
        Boot();
        Assert.True(Until(() => Account.LoginDialog.activeSelf));
        TypeLogin(email, password);
        Assert.True(Until(InMenu));
    }

    /// <summary>Starts the game without network and goes on offline from the no-connection tip.</summary>
    protected static void StartOffline()
    {
        AndroidJavaClass.NetworkConnected = false;
        Boot();
        Assert.True(Until(() => Account.NoConnectTip.activeSelf));
        Client.ClientLogin.instance.ContinueEnter();
        Assert.True(Until(InMenu));
    }

    public override void Dispose()
    {
        Exception error = Host.Errors.FirstOrDefault();
        server.Stop();
        base.Dispose();
        File.Delete(statePath);
        AndroidJavaClass.NetworkConnected = true;
        if (error != null)
            throw new Exception("a script failed", error);
    }
}
