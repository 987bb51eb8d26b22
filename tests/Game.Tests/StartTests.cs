/*
 * Drives the game's start against the local server: booting, the login, register,
 * forgotten-password and binding dialogs, the game login's download, the offline start with its
 * later upload, logout, and a second login from elsewhere. Server state is set up first with
 * direct requests (Registered, Request), and the game is then booted and polled with Until.
 * Restart and Boot simulate a new launch on the same install and keep the saved login data.
 * NewInstall simulates a second device with empty preferences.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The start: boot routes, accounts, the game login with its download, the offline start, the sync, logout, and
/// being logged in elsewhere.
/// </summary>
public class StartTests : ServerTest
{
    [Fact]
    public void BootRoutesByTheSavedLoginAndTheNetwork()
    {
        // With nothing saved, the boot ends at the login dialog.
        Boot();
        Assert.True(Until(() => Account.LoginDialog.activeSelf));

        // Once the server knows a guest for device-1, the next boot offers binding that guest to
        // an e-mail account.
        Request("Login", "Quick_Login", new JArray("device-1"));
        Restart();
        Boot();
        Assert.True(Until(() => Account.BindingAccountTip.activeSelf));

        // Offline with no saved account, the boot shows the first-start tip; once an e-mail
        // account is saved, the no-connection tip shows instead, and the login dialog stays
        // hidden.
        AndroidJavaClass.NetworkConnected = false;
        Restart();
        Boot();
        Assert.True(Until(() => Account.FirstEnterGameTip.activeSelf));

        CommonUtil.SetDataString("UserAllDataAccount", "rider@mail.com");
        Restart();
        Boot();
        Assert.True(Until(() => Account.NoConnectTip.activeSelf));
        Assert.False(Account.LoginDialog.activeSelf);
    }

    [Fact]
    public void RegisterChecksTheFormThenRegistersAndLogsIn()
    {
        // Registered straight on the server so the form can be shown to reject an address already
        // taken.
        Registered("taken@mail.com", "secret1");
        Boot();
        Assert.True(Until(() => Account.LoginDialog.activeSelf));
        Account.ShowRegistDialog();
        RegistDialogController dialog = Account.RegistDialog.GetComponent<RegistDialogController>();
        // Fills and submits the form, waits until no request is pending, and returns the tip text,
        // so each call checks one rule.
        string Regist(string email, string password, string confirm)
        {
            dialog.Account.value = email;
            dialog.Password.value = password;
            dialog.ConfirmPassword.value = confirm;
            dialog.Regist();
            Until(() => !Account.isRequseting);
            return dialog.TipsLabel.text;
        }
        Assert.Equal("邮箱账号或密码不能为空！", Regist("", "secret1", "secret1"));
        Assert.Equal("邮箱账号格式错误，请重新填写！", Regist("rider", "secret1", "secret1"));
        // Five and sixteen characters are both refused, while the seven-character "secret1" is
        // accepted below.
        Assert.Equal("密码长度不符合要求！", Regist("rider@mail.com", "12345", "12345"));
        Assert.Equal("密码长度不符合要求！", Regist("rider@mail.com", "1234567890123456", "1234567890123456"));
        Assert.Equal("两次输入的密码不相同，请重新输入！", Regist("rider@mail.com", "secret1", "secret2"));
        Assert.Equal("该邮箱账号已被注册，请重新输入！", Regist("taken@mail.com", "secret1", "secret1"));

        Regist("rider@mail.com", "secret1", "secret1");
        Assert.True(Account.RegistSuccessDialog.activeSelf);
        Account.RegistSuccessDialog.GetComponent<RegistSuccessDialog>().Login();
        Assert.True(Until(InMenu));
        Assert.Equal("rider@mail.com", CommonUtil.GetDataString("UserAllDataAccount", ""));
    }

    [Fact]
    public void EmailLoginTellsEachFaultAndSavesTheLoginForTheNextStart()
    {
        Request("Login", "Register", new JArray("rider@mail.com", "96da8f79d71d5e8c")); // the middle 16 of MD5("gas4u!")
        Registered("banned@mail.com", "secret1");
        // The server blocks this account, so its login ends at the block tip rather than with an
        // error label.
        server.Block("banned@mail.com");
        Boot();
        Assert.True(Until(() => Account.LoginDialog.activeSelf));
        // Submits the login and waits until no request is pending, then returns the error label so
        // each fault is checked in turn.
        string Login(string email, string password)
        {
            LoginDialogController dialog = TypeLogin(email, password);
            Until(() => !Account.isRequseting);
            return dialog.errorLabel.text;
        }
        Assert.Equal("账号或密码不能为空！", Login("rider@mail.com", ""));
        Assert.Equal("邮箱账号格式错误，请重新填写！", Login("rider.mail.com", "secret1"));
        Assert.Equal("该邮箱未注册，请重新输入！", Login("nobody@mail.com", "secret1"));
        Assert.Equal("密码错误，请重新输入！", Login("rider@mail.com", "wrong12"));
        Login("banned@mail.com", "secret1");
        Assert.True(Account.BlockTip.activeSelf);

        // The block tip replaces the login dialog, so it is shown again before the good login.
        Account.ShowLoginDialog();
        Login("rider@mail.com", "gas4u!");
        Assert.True(Until(InMenu));
        // A good login turns auto-login on, so the next boot goes straight to the menu as the
        // saved account.
        Assert.True(CommonUtil.GetDataBool("UserAllDataAutoLogin", false));

        Restart();
        Boot();
        Assert.True(Until(InMenu));
        Assert.Equal("rider@mail.com", UserAllInfo.allInfo.account);

        // With the server stopped, the auto-login request goes unanswered, and the boot falls back
        // to the no-connection tip instead of the menu.
        server.Stop(); // the auto-login gets no reply
        Restart();
        Boot();
        Assert.True(Until(() => Account.NoConnectTip.activeSelf));
        Assert.False(InMenu());
    }

    [Fact]
    public void QuickLoginPlaysAsAGuestOfThisDevice()
    {
        Boot();
        Assert.True(Until(() => Account.LoginDialog.activeSelf));
        Account.LoginDialog.GetComponent<LoginDialogController>().QuicklyLogin();
        Assert.True(Until(InMenu));
        Assert.Equal("device-1", UserAllInfo.allInfo.username);
    }

    [Fact]
    public void ForgottenPasswordSendsACodeCountsDownAndResetsWithTheRightCode()
    {
        Registered("rider@mail.com", "secret1");
        Boot();
        Assert.True(Until(() => Account.LoginDialog.activeSelf));
        Account.ShowForgetPasswordDialog();
        ForgetPasswordDialogController dialog = Account.ForgetPasswordDialog.GetComponent<ForgetPasswordDialogController>();
        dialog.Account.value = "rider@mail.com";
        dialog.GetVerificationCode();
        Assert.True(Until(() => dialog.Tips.text == "验证码已发送至您的注册邮箱，有效期60秒！"));
        // After 2.5 seconds of a 60-second countdown the button reads 57 seconds and stays
        // disabled.
        Host.Run(2.5f);
        Assert.Equal("57秒", dialog.GetCodeButtonLabel.text);
        Assert.False(dialog.GetCodeButton.isEnabled);

        // The code is taken from the last word of the server's log line, and the wrong code is
        // picked so it can never equal the real one.
        string code = server.Log.Last(l => l.StartsWith("verification code for rider@mail.com")).Split(' ').Last();
        dialog.Password.value = dialog.PasswordConfirm.value = "newpass1";
        dialog.Code.value = code == "000000" ? "111111" : "000000";
        dialog.ResetPassword();
        Assert.True(Until(() => dialog.Tips.text == "验证码错误，请重新输入！"));

        dialog.Code.value = code;
        dialog.ResetPassword();
        Assert.True(Until(InMenu));
        // The new password is then checked by a direct login, asserting the server's Code field.
        Assert.Equal(10003, (int)Request("Login", "Account_Login", new JArray("rider@mail.com", StringEncryption.GetMd5_16("newpass1")))["Code"]);
    }

    [Fact]
    public void BindingTurnsTheGuestIntoAnEmailAccountAndLogsIn()
    {
        Request("Login", "Quick_Login", new JArray("device-1"));
        Boot();
        Assert.True(Until(() => Account.BindingAccountTip.activeSelf));
        Account.ShowBindingDialog();
        BindingDialogController dialog = Account.BindingDialog.GetComponent<BindingDialogController>();
        dialog.Account.value = "rider@mail.com";
        dialog.Password.value = dialog.ConfirmPassword.value = "secret1";
        dialog.Binding();
        Assert.True(Until(() => Account.BindingSuccessDialog.activeSelf));
        Account.BindingSuccessDialog.GetComponent<BindingSuccessDialog>().Login();
        Assert.True(Until(InMenu));
        // The e-mail login returns the guest's username in its result, so binding kept the
        // device-1 player instead of creating a new one.
        JObject login = Request("Login", "Account_Login", new JArray("rider@mail.com", StringEncryption.GetMd5_16("secret1")));
        Assert.Equal("device-1", (string)login["result"][0]);
    }

    [Fact]
    public void GameLoginTakesTheServerSettingsDownloadsTheAccountAndOpensTheMenu()
    {
        JArray account = Registered("rider@mail.com", "secret1");
        // The account's gold and stars are set on the server first, so the game login must
        // download them.
        Request("User", "GoldChange", new JArray(500), (string)account[0], (string)account[1]);
        // Level 1: rank 1 and a task (4 stars); level 2: rank 2 (2 stars).
        JObject stars = JObject.Parse("{a20:{'0':{a22:{'0':{a23:1,a26:{'0':{a27:true}}},'1':{a23:2}}}}}");
        Request("User", "PostAllInfo", new JArray(stars), (string)account[0], (string)account[1]);
        EmailLogin("rider@mail.com", "secret1");

        // The lottery settings come from the server's operator data, and the 500 gold is saved
        // locally as well as in GameData.
        Assert.Equal(new[] { 24f, 48f }, GameData.LotteryServerConfigs);
        Assert.Equal(500, GameData.goldCount);
        Assert.Equal(500, CommonUtil.GetDataInt("GoldCount", 0));
        // 4 stars from level 1 plus 2 from level 2 make 6.
        Assert.Equal(6, GameData.allStarCount);
        Assert.NotEmpty(NoticeController.instance.noticeDatas);
    }

    [Fact]
    public void OfflineStartPlaysOnLocalDataAndSchedulesAnUpload()
    {
        // A saved e-mail account and local gold of 70 stand in for an earlier session, so the
        // offline start plays on them and marks them for upload.
        CommonUtil.SetDataString("UserAllDataAccount", "rider@mail.com");
        CommonUtil.SetDataInt("GoldCount", 70);
        StartOffline();
        Assert.Equal(70, GameData.goldCount);
        Assert.True(CommonUtil.GetDataBool("isNeedPost", false));
    }

    [Fact]
    public void ProgressMadeOfflineIsUploadedAsAPatchAndDownloadedOnAnotherInstall()
    {
        Registered("rider@mail.com", "secret1");
        EmailLogin("rider@mail.com", "secret1");

        // Each offline session restarts, starts without network and adds 250 gold, which marks the
        // data for upload.
        void PlayOffline()
        {
            Restart();
            StartOffline();
            Interface.GoldChange(GameData.goldCount + 250);
        }

        PlayOffline();
        AndroidJavaClass.NetworkConnected = true;
        // With the network back during the session, the upload happens and clears the flag.
        Assert.True(Until(() => !CommonUtil.GetDataBool("isNeedPost", true)));
        Assert.Contains(server.Log, l => l.StartsWith("User/PostAllInfo"));

        // An offline session ends before the network is back: the next start keeps its progress and uploads it.
        PlayOffline();
        int gold = GameData.goldCount;
        AndroidJavaClass.NetworkConnected = true;
        Restart();
        Boot();
        Assert.True(Until(InMenu));
        Assert.Equal(gold, GameData.goldCount);
        // The server copy's a0 field is polled because the upload after the restart happens after
        // the menu opens.
        Assert.True(Until(() => (int?)ServerCopy()["a0"] == gold));

        // A fresh install on another device logs in and downloads the gold uploaded above.
        NewInstall("device-2");
        EmailLogin("rider@mail.com", "secret1");
        Assert.Equal(gold, GameData.goldCount);
    }

    [Fact]
    public void LocalSaveAndLoadGiveBackTheSamePlayerData()
    {
        Boot();
        Assert.True(Until(() => Account.LoginDialog.activeSelf));
        Account.LoginDialog.GetComponent<LoginDialogController>().QuicklyLogin();
        Assert.True(Until(InMenu));
        // A changed value is set in each kind of nested data (gold, a prop, a motor, a level
        // record) so the round trip covers them all.
        UserAllInfo.allInfo.gold = 1234;
        UserAllInfo.allInfo.propDatas[2].propCount = 3;
        UserAllInfo.allInfo.motorDatas[1].isLock = false;
        UserAllInfo.allInfo.seasonDatas[0].levelDatas[1].recordTime = 61.5f;
        Client.ClientLogin.SetLocalData();
        JObject saved = Progress();

        Restart();
        // After the restart a new UserAllInfo has to exist before the load can fill it.
        new GameObject("Client").AddComponent<UserAllInfo>();
        Client.ClientLogin.LoadLocalData();
        Assert.Equal(saved.ToString(), Progress().ToString());
    }

    /// <summary>The player's data without the login identity (kept by the account login, not the local save).</summary>
    static JObject Progress()
    {
        // The data is compared as JSON so that any field lost in the save shows up in the string
        // comparison.
        JObject data = JObject.FromObject(UserAllInfo.allInfo);
        foreach (string key in new[] { "username", "loginTime", "account", "password" })
            data.Remove(key);
        return data;
    }

    [Fact]
    public void LogoutTurnsAutoLoginOffAndReturnsToTheLoginDialog()
    {
        Registered("rider@mail.com", "secret1");
        EmailLogin("rider@mail.com", "secret1");

        // The button is added fresh because only its click is being tested, not its place in the
        // menu.
        Click(new GameObject("LogoutButton").AddComponent<LogoutButton>());
        Assert.True(Until(() => Application.loadedLevel == 0 && Account.LoginDialog.activeSelf));
        Assert.False(CommonUtil.GetDataBool("UserAllDataAutoLogin", true));
        // Logging out also clears the in-memory gold, and the boot scene's login dialog returns.
        Assert.Equal(0, GameData.goldCount);
    }

    [Fact]
    public void ALoginOnAnotherDeviceEndsTheNextRequestInTheRepeatLoginDialog()
    {
        Registered("rider@mail.com", "secret1");
        EmailLogin("rider@mail.com", "secret1");

        // A direct login on the server for the same account acts as a login on another device.
        Request("Login", "Account_Login", new JArray("rider@mail.com", StringEncryption.GetMd5_16("secret1")));
        // Any request from the game after that login ends in the repeat-login dialog, and a gold
        // change is used to send one.
        Interface.GoldChange(GameData.goldCount + 1);
        Assert.True(Until(() => DialogShown(DialogType.RepeatLoginDialog)));
    }
}
