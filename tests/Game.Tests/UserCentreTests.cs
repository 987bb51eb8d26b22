/*
 * Drives the game's user-centre screens end to end against a test server: each test seeds saved
 * player data through CommonUtil, enters the menu, opens a menu or dialog, and checks labels,
 * saved values or the server's copy of the player. The nickname test steps through the dialog's
 * checks in order, from local length and word checks to server checks, an offline attempt, a free
 * first rename and a paid second one. The avatar and nickname tests confirm that a change is saved
 * locally and also reaches the server.
 */
using System.IO;
using System.Linq;
using UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The user centre: its figures, the player header, avatar, nickname, about and feedback.
/// </summary>
public class UserCentreTests : ServerTest
{
    [Fact]
    public void UserCentreShowsTheFiguresOfThePlayersData()
    {
        // Marks the first six season-0 levels as not new before the menu is entered.
        for (int j = 0; j < 6; j++) CommonUtil.SetDataBool("Season0Level" + j + "New", false);
        CommonUtil.SetDataInt("Season0Level0Rank", 1);
        CommonUtil.SetDataInt("Mission0Level", 2);
        CommonUtil.SetDataInt("PassLevelCount", 30);
        CommonUtil.SetDataBool("isFirstIntoGame", false);
        CommonUtil.SetDataInt("Mission0State", (int)MissionState.Done);
        CommonUtil.SetDataBool("Motor1Lock", false);
        EnterMenu();
        MenuRootController.instance.ShowMenu(MenuType.USER_CENTER);
        UserCenterController centre = In<UserCenterController>(MenuRootController.instance.menus[(int)MenuType.USER_CENTER]);
        // Every expected figure below is derived by the menu from the values seeded above, and the
        // account ID is the test device's ID.
        Assert.Equal("2", centre.labCarCount.text);
        Assert.Equal("3", centre.labStarCount.text);
        Assert.Equal("10 %", centre.labLevelFinishedPercent.text);
        Assert.Equal(0.1f, centre.LevelFinishedPercentSlider.value, 3);
        Assert.Equal("3", centre.labMissionFinishedCount.text);
        Assert.Equal("device-1", centre.labAccountID.text);
    }

    [Fact]
    public void HeaderShowsAvatarNicknameAndLevel()
    {
        CommonUtil.SetDataInt("IconID", 3);
        CommonUtil.SetDataString("NickName", "疾风骑士");
        CommonUtil.SetDataFloat("Player_Level", 90f);
        EnterMenu();
        MenuRootController.instance.ShowMenu(MenuType.MAIN);
        UserInfo header = In<UserInfo>(MenuRootController.instance.menus[(int)MenuType.MAIN]);
        Assert.Equal("Icon_Head_3", header.Picture.spriteName);
        Assert.Equal("疾风骑士", header.Nickname.text);
        Assert.Equal("Lv.3", header.Level.text);
    }

    [Fact]
    public void ChosenAvatarIsKeptSavedAndPosted()
    {
        EnterMenu();
        DialogRootController.instance.ShowDialog(DialogType.EditUserPicture);
        EditUserPicture icon5 = Dialog(DialogType.EditUserPicture).GetComponentsInChildren<EditUserPicture>().First(p => p.iconId == 5);
        Click(icon5);
        // Runs one frame after the click before the selected tag is checked.
        Host.Frame();
        Assert.True(icon5.goSelectedTag.activeSelf);
        Click(In<EditUserPictureOKButton>(Dialog(DialogType.EditUserPicture)));
        Assert.Equal(5, CommonUtil.GetDataInt("IconID", 0));
        // The server copy updates asynchronously, so Until polls it rather than reading it once.
        Assert.True(Until(() => (int?)ServerCopy()["a40"] == 5));
    }

    [Fact]
    public void NicknameIsCheckedThenSetAndARenameIsPaid()
    {
        // Has a second device claim the name first, so the later attempt with that name is
        // refused.
        NameTaken("device-9", "雷霆战神");
        EnterMenu();
        DialogRootController.instance.ShowDialog(DialogType.EditUserNickname);
        NickNameOKButton ok = NickNameOKButton.instance;
        Host.Frame();
        string Try(string name)
        {
            ok.nickName.value = name;
            Click(ok);
            // Waits until the network-waiting dialog closes, so the label holds the result of any
            // server check rather than an earlier value.
            Until(() => DialogRootController.instance.CurrentType() != DialogType.NetworkWaiting);
            return ok.labError.text;
        }
        // A one-character name and a nine-character name get the same error, which gives the 2-8
        // range.
        Assert.Equal("昵称错误，请重新输入！\n注意：昵称长度为2-8个字符！", Try("疾"));
        Assert.Equal("昵称错误，请重新输入！\n注意：昵称长度为2-8个字符！", Try("一二三四五六七八九"));
        Assert.Equal("昵称中存在敏感字符，请重新输入！", Try("我是管理员"));
        Assert.Equal("已经存在的昵称，请重新输入！", Try("雷霆战神"));
        // With the connection reported as down, the attempt opens the no-connection dialog and
        // sets no name; it is restored before the next try.
        AndroidJavaClass.NetworkConnected = false;
        Try("追风少女");
        Assert.True(DialogShown(DialogType.NoConnection));
        AndroidJavaClass.NetworkConnected = true;

        Try("追风少女");
        Assert.Equal("追风少女", UserAllInfo.allInfo.nickname);
        Assert.Equal("追风少女", CommonUtil.GetDataString("NickName", ""));
        // Submitting the name already held is refused with its own message.
        Assert.Equal("昵称未修改，请输入与当前不同的昵称！", Try("追风少女"));

        // The first rename went through directly, but this second one passes through a
        // confirmation dialog, and 5 diamonds are expected to remain after confirming.
        Interface.DiamondChange(15);
        DialogRootController.instance.ShowDialog(DialogType.EditUserNickname);
        Try("飞驰人生");
        Assert.True(DialogShown(DialogType.ChangeNicknameConfirm));
        Dialog(DialogType.ChangeNicknameConfirm).GetComponent<ChangeNicknameConfirmDialog>().ChangeName();
        Assert.True(Until(() => UserAllInfo.allInfo.nickname == "飞驰人生"));
        Assert.Equal(5, GameData.diamondCount);
    }

    /// <summary>Another player, on another device, already holds the name.</summary>
    void NameTaken(string device, string name)
    {
        // Quick login returns the login time as its result, and the rename request is sent with it
        // and the device ID.
        string loginTime = (string)Request("Login", "Quick_Login", new Newtonsoft.Json.Linq.JArray(device))["result"];
        Request("User", "ChangeNickname", new Newtonsoft.Json.Linq.JArray(name, 0), device, loginTime);
    }

    [Fact]
    public void RandomNicknameFillsTheFieldWithANameTheOkButtonAccepts()
    {
        EnterMenu();
        DialogRootController.instance.ShowDialog(DialogType.EditUserNickname);
        Host.Frame();
        // The name list is read from the same resource file, split on newlines, so the filled-in
        // name can be checked against it.
        string[] names = File.ReadAllText(Path.Combine(Host.ResourcesPath, "NicknameLib.txt")).Split('\n');
        Click(In<RandomNicknameButton>(Dialog(DialogType.EditUserNickname)));
        string name = NickNameOKButton.instance.nickName.value;
        Assert.Contains(name, names);
        Click(NickNameOKButton.instance);
        Assert.True(Until(() => UserAllInfo.allInfo.nickname == name));
    }

    [Fact]
    public void AboutShowsVersionAndTitleAndFeedbackReachesUmeng()
    {
        EnterMenu();
        MenuRootController.instance.ShowMenu(MenuType.OPTION);
        Host.Frame();
        AboutInfo about = In<AboutInfo>(MenuRootController.instance.menus[(int)MenuType.OPTION]);
        Assert.Equal(AndroidJavaClass.Settings["com.evlero.billing.BillingManager.vesionCode"], about.labVersion.text);
        Assert.Equal(AndroidJavaClass.Settings["com.evlero.billing.BillingManager.titleName"], about.labName.text);
        System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
        // Sends host log lines to a list during the click only, then clears the hook so later
        // output is not captured.
        Host.Log = log.Add;
        Click(In<FeedBackButton>(MenuRootController.instance.menus[(int)MenuType.OPTION]));
        Host.Log = null;
        Assert.Contains("Umeng: feedback opened", log);
    }
}
