/*
 * Opens the multiplayer menu after a network check. Without a nickname it fetches one; if the
 * nickname is still empty it asks the user to set one, and otherwise it reruns OnClick. With a
 * nickname it loads multiplayer reward info first. A failed request shows a timeout dialog.
 */
using UnityEngine;

public class MuityplayerButton : MonoBehaviour
{
    void OnClick()
    {
        if (Interface.isNetworkConnected() == false)
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }

        if (string.IsNullOrEmpty(UserAllInfo.allInfo.nickname))
        {
            Interface.GetNickName(true, getNickName =>
			{
				if (getNickName) 
				{
					if(string.IsNullOrEmpty(UserAllInfo.allInfo.nickname))
					{
						DialogRootController.instance.ShowDialog(DialogType.EditUserNickname);
					}
					else
					{
						// The rerun now takes the reward-info branch because a nickname is
						// present.
						OnClick();
					}
				}
				else
				{
					DialogRootController.instance.ShowDialog(DialogType.Timeout);
				}
			});
        }
        else
        {
            Interface.GetMultiRewardInfo(true, (isSuccess) =>
            {
                if (isSuccess)
                {
                    MenuRootController.instance.ShowMenu(MenuType.MUILTY_PLAYER);
                }
                else
                {
                    DialogRootController.instance.ShowDialog(DialogType.Timeout);
                }
            });
        }
    }
}
