/*
 * Opens the level select menu on click.
 */
using UnityEngine;

namespace UI
{
    public class NormalModeButton : MonoBehaviour
    {
        void OnClick()
        {
            MenuRootController.instance.ShowMenu(MenuType.LEVEL);
        }
    }
}
