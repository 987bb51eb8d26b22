/*
 * Validates and submits a nickname. Update strips spaces as the user types. OnClick also strips
 * carriage returns, then requires 2 to 8 characters, a change from the current name and a clean
 * result from DFA.FilterWords. A first nickname goes straight to ChangeNickname, a rename opens a
 * confirm dialog instead, and ChangeNickname applies the server's result code.
 */
using UnityEngine;
using Gallanix.Update;

public class NickNameOKButton : MonoBehaviour
{
    public static NickNameOKButton instance;
    public UIInput nickName;
    public UILabel labError;

    public CostInfo costInfo;

    private string verifiedNickName;


    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // DFA.Load runs here before any click can reach DFA.FilterWords.
        DFA.Load();
    }

    void OnEnable()
    {
        labError.text = string.Empty;
    }

    void Update()
    {
        nickName.value = nickName.value.Replace(" ", string.Empty);
    }

    void OnClick()
    {
        nickName.value = nickName.value.Replace("\r", string.Empty);

        if (nickName.value.Length < 2 || nickName.value.Length > 8)
        {
            labError.text = "昵称错误，请重新输入！\n注意：昵称长度为2-8个字符！";
        }
        else if (nickName.value.Equals(UserAllInfo.allInfo.nickname))
        {
            labError.text = "昵称未修改，请输入与当前不同的昵称！";
        }
        else
        {
            bool isWrong = true;
            // The filter's output, not the raw input, is what ChangeNickname sends.
            verifiedNickName = DFA.FilterWords(nickName.value, out isWrong);
            if (isWrong)
            {
                labError.text = "昵称中存在敏感字符，请重新输入！";
            }
            else
            {
                labError.text = string.Empty;
                if (Interface.isNetworkConnected() == false)
                {
                    DialogRootController.instance.ShowDialog(DialogType.NoConnection);
                    return;
                }
                if (string.IsNullOrEmpty(UserAllInfo.allInfo.nickname))
                {
                    ChangeNickname();
                }
                else
                {
                    DialogRootController.instance.ShowDialog(DialogType.ChangeNicknameConfirm);
                }
            }
        }
    }

    public void ChangeNickname()
    {
        // The diamond count sent is unchanged for a first nickname and lowered by costInfo.value
        // for a rename: 100 diamonds and a cost of 20 send 80.
        Interface.ChangeNickname(true, verifiedNickName, string.IsNullOrEmpty(UserAllInfo.allInfo.nickname) ? GameData.diamondCount : GameData.diamondCount - costInfo.value, (code) =>
            {
                switch (code)
                {
                    case -1:
                        {
                            DialogRootController.instance.ShowDialog(DialogType.Timeout);
                        }
                        break;
                    // 10005 means the name is taken, -1 a timeout, and any other code is treated
                    // as success.
                    case 10005:
                        {
                            labError.text = "已经存在的昵称，请重新输入！";
                        }
                        break;
                    default:
                        {
                            // This runs before nickname is overwritten, so the first-or-rename
                            // test matches the one used for the request.
                            GameData.diamondCount = string.IsNullOrEmpty(UserAllInfo.allInfo.nickname) ? GameData.diamondCount : GameData.diamondCount - costInfo.value;
                            UserAllInfo.allInfo.nickname = verifiedNickName;
                            CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount, true);
                            CommonUtil.SetDataString("NickName", UserAllInfo.allInfo.nickname, true);
                            DialogRootController.instance.CloseDialog();
                        }
                        break;
                }
            });

    }
}
