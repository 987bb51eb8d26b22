/*
 * Hides tipTag whenever GameData.isUpdateTipSee is false; a click while it is true asks Interface
 * to set it to false.
 */
using UnityEngine;

public class UpdateTipNoSeeButton : MonoBehaviour
{
    public GameObject tipTag;

    private void Start() {
        Update();
    }

    private void OnEnable() {
        Update();
    }

    private void Update()
    {
        if (!GameData.isUpdateTipSee) {
            tipTag.SetActive(false);
        }
    }

    public void OnClick() {
        if (GameData.isUpdateTipSee) {
            Interface.UpdateTipseeChange(false, null);
        }
    }
}
