/*
 * Keeps the menu's weapon icon matched to GameData.weaponShowIndex, and on click opens the weapon
 * menu and advances the menu guide when it is shown.
 */
using UnityEngine;

public class WeaponButton : MonoBehaviour {
    public MenuRootController rootController;

    public UISprite iconUI;
    public WeaponSelectController selectController;

    /// <summary>
    /// -1 matches no index, so the first Update sets the icon.
    /// </summary>
    int weaponIndex = -1;
	void Start () {
		Update();
	}

    void OnEnabel () {
        Update();
    }

    void Update() {
        // If the shown weapon is used up and not permanent, selectController picks a weapon again.
        if (weaponIndex == GameData.weaponShowIndex && GameData.weaponDatas[GameData.weaponShowIndex].weaponCount <= 0 && !GameData.weaponDatas[GameData.weaponShowIndex].isForever) {
            selectController.UpdateSelectedWeapon();
        }
        // The icon is redrawn only when the index changes, and its type is read from
        // selectController.weapons rather than GameData.weaponDatas.
        if (weaponIndex != GameData.weaponShowIndex) {
            weaponIndex = GameData.weaponShowIndex;
            switch (selectController.weapons[weaponIndex].type) {
            case WeaponType.Boots:
                iconUI.spriteName = "Icon_Weapon_Boots_Small";
                break;
            case WeaponType.Bat:
                iconUI.spriteName = "Icon_Weapon_Bat_Small";
                break;
            case WeaponType.Chain:
                iconUI.spriteName = "Icon_Weapon_Chain_Small";
                break;
            case WeaponType.Cactus:
                iconUI.spriteName = "Icon_Weapon_Cactus_Small";
                break;
            }
        }
    }

    public void OnClick() {
        rootController.ShowMenu(MenuType.WEAPON);

		if (GameData.isShowMenuGuide) {
			GuideExeMessage.instance.CloseGuide();
			GuideExeMessage.instance.ShowGuide(GuideType.START_SELECT_WEAPON);
		}
    }
}
