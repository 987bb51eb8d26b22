/*
 * Keeps a toggle in step with GameData.isShockOpened every frame; a click flips and saves it.
 */
using UnityEngine;

public class ShockToggleButton : MonoBehaviour
{
    public UIToggle toggle;

    void Update()
    {
        toggle.value = GameData.isShockOpened;
    }

    void OnClick()
    {
        GameData.isShockOpened = GameData.isShockOpened ? false : true;
        CommonUtil.SetDataBool("isShockOpened", GameData.isShockOpened);
    }
}
