/*
 * Opens the in-game options menu during play and the main options menu otherwise.
 */
using UnityEngine;

public class OptionButton : MonoBehaviour
{
    public MenuRootController rootController;

    void OnClick()
    {
        if (GameData.isStartToPlay)
        {
            rootController.ShowMenu(MenuType.GAME_OPTION);
        }
        else
        {
            rootController.ShowMenu(MenuType.OPTION);
        }
    }
}
