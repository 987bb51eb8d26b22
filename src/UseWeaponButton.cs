/*
 * Shows the selected weapon's small icon and fires the weapon on click; in the guide scene it
 * closes the guide first and fires one frame later.
 */
using System.Collections;
using UnityEngine;

public class UseWeaponButton : MonoBehaviour
{
    public UISprite iconUI;

    private void Start() {
        UpdateIcon();
    }

    private void OnEnable() {
        UpdateIcon();
    }

    private void UpdateIcon () {
        // The icon is not changed before play starts or when no weapon is selected; a type not
        // listed below keeps the current sprite.
        if (!GameData.isStartToPlay || GameData.selectedWeapon == null) {
            return ;
        }

        switch (GameData.selectedWeapon.type) {
            case WeaponType.Boots: iconUI.spriteName = "Icon_Weapon_Boots_Small"; break;
            case WeaponType.Bat: iconUI.spriteName = "Icon_Weapon_Bat_Small"; break;
            case WeaponType.Chain: iconUI.spriteName = "Icon_Weapon_Chain_Small"; break;
            case WeaponType.Cactus: iconUI.spriteName = "Icon_Weapon_Cactus_Small"; break;
        }

    }

    public void OnClick() {
        if (GameData.isInGuideScene) {
            GuideExeMessage.instance.CloseGuide();
            StartCoroutine(UseWeapon());
            return ;
        }
        PlayExeMessage.instance.UseWeapon();
    }
    IEnumerator UseWeapon() {
        // Waits one frame before firing.
        yield return 0;
        PlayExeMessage.instance.UseWeapon();
    }
}
