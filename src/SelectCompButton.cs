/*
 * Opens the level info menu on click through the assigned root controller.
 */
using UnityEngine;

public class SelectCompButton : MonoBehaviour
{
    public MenuRootController rootController;
    void OnClick()
    {
        rootController.ShowMenu(MenuType.LEVEL_INFO);
    }
}
