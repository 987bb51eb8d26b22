using UnityEngine;

/// <summary>
/// 自动开火按钮（是否自动开火）
/// </summary>
public class AutoAttackToggleButton : MonoBehaviour {

    public UIToggle toggle;

	void OnClick () {

        if (GameData.isInGuideScene)
        {
            return;
        }
        // The mode is flipped and saved at once. During the guide scene, clicks are ignored.
        GameData.isAutoAttack = GameData.isAutoAttack ? false : true;
        CommonUtil.SetDataBool("isAutoAttack", GameData.isAutoAttack);
	}
	
	// Update is called once per frame
	void Update () {
        // The toggle is driven from GameData every frame, so its display always follows the stored
        // state.
        toggle.value = GameData.isAutoAttack;
	}
}
