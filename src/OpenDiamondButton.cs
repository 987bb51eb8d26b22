/*
 * Opens the diamond store page on click. Every frame the button is disabled while the current menu
 * is the store or player matching, and enabled otherwise.
 */
using UnityEngine;

public class OpenDiamondButton : MonoBehaviour
{
    private UIButton uiButton;

    void Start()
    {
        uiButton = GetComponent<UIButton>();
    }

    void Update()
    {
        switch (MenuRootController.instance.currentType())
        {
            case MenuType.STORE:
            case MenuType.MATCH_PALYER:
                {
                    uiButton.isEnabled = false;
                }
                break;
            default:
                {
                    uiButton.isEnabled = true;
                }
                break;
        }
    }

    void OnClick()
    {
        StoreBoardController.instance.ShowDiamond();
    }
}
