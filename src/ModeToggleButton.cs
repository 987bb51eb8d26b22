/*
 * Keeps a toggle in step with GameData.isButtonMode every frame and, outside the guide scene,
 * flips and saves the setting on click.
 */
using UnityEngine;

public class ModeToggleButton : MonoBehaviour
{
    public UIToggle toggle;

    void Update()
    {
        toggle.value = GameData.isButtonMode;
    }

    void OnClick()
    {
        if (GameData.isInGuideScene)
        {
            return;
        }

        GameData.isButtonMode = GameData.isButtonMode ? false : true;
        CommonUtil.SetDataBool("isButtonMode", GameData.isButtonMode);
    }
}
