/*
 * Advances the menu flow one step based on the current menu. The garage or motor upgrade leads to
 * level select, or to props if a level is chosen. Level info leads to props when the garage menu
 * is already held by MenuRootController, and to the garage otherwise. Props starts the game. Other
 * menus ignore the click.
 */
using UnityEngine;

public class StartButton : MonoBehaviour
{
    void OnClick()
    {
        switch (MenuRootController.instance.currentType())
        {
            case MenuType.GARAGE:
            case MenuType.MOTOR_UPDATE:
                {
                    if (GameData.selectedLevel == null)
                    {
                        MenuRootController.instance.ShowMenu(MenuType.LEVEL);
                    }
                    else
                    {
                        MenuRootController.instance.ShowMenu(MenuType.PROP);
                    }
                }
                break;
            case MenuType.LEVEL_INFO:
                {
                    if (MenuRootController.instance.ContainMenuType(MenuType.GARAGE))
                    {
                        MenuRootController.instance.ShowMenu(MenuType.PROP);
                    }
                    else
                    {
                        MenuRootController.instance.ShowMenu(MenuType.GARAGE);
                    }
                }
                break;
            case MenuType.PROP:
                {
                    // Leaving props clears the guide flag before any level starts.
                    GameData.isInGuideScene = false;
                    // GameData.selectedLevel must be set here. Multiplayer levels need a
                    // connection and go to player matching, while all other types go to the
                    // loading menu.
                    switch (GameData.selectedLevel.levelType)
                    {
                        case LevelType.MultiplayerClassic:
                        case LevelType.MultiplayerKnockout:
                            if (Interface.isNetworkConnected())
                            {
                                MenuRootController.instance.ShowMenu(MenuType.MATCH_PALYER);
                            }
                            else
                            {
                                DialogRootController.instance.ShowDialog(DialogType.NoConnection);
                            }
                            break;
                        default:
                            {
                                MenuRootController.instance.ShowMenu(MenuType.START_LOAD);
                            }
                            break;
                    }
                }
                break;
            default:
                break;
        }
    }
}
