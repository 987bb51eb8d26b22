/*
 * Drives the in-race missile button. Update shows the missile count and shows a buy tip when none
 * are left; in the guide scene it hides both the tip and the count. A click fires a missile by
 * spending one stored missile or, when none remain, costCount diamonds, and saves the new amount.
 * The button then stays disabled for a two-second cooldown shown by cdTag's fill.
 */
using UnityEngine;

public class UseMissileButton : MonoBehaviour
{
    public UILabel missileCountLabel;
    public UISprite cdTag;
    public UIButton uiButton;
    public GameObject buyTip;
    public GameObject countInfo;
    private float cdTime = 0;

    public int costCount = 5;

    /// <summary>
    /// -1 forces the label to be written on the first Update.
    /// </summary>
    private int missileCount = -1;

    private void Start()
    {
        cdTag.fillAmount = 0;
        Update();
    }

    private void OnEnable() {
        Update();
    }

    private void Update() {
        if (GameData.isInGuideScene) {
            if (buyTip.activeInHierarchy) {
                buyTip.SetActive(false);
            }

            if (countInfo.activeInHierarchy) {
                countInfo.SetActive(false);
            }
            return ;
        }

        if (!countInfo.activeInHierarchy) {
            countInfo.SetActive(true);
        }

        // The label is rewritten only when the stored count changes.
        if (missileCount != GameData.propDatas[(int)PropType.Missile].propCount)
        {
            missileCount = GameData.propDatas[(int)PropType.Missile].propCount;
            missileCountLabel.text = missileCount + string.Empty;
        }

        if (missileCount <= 0)
        {
            if (!buyTip.activeInHierarchy) {
                buyTip.SetActive(true);
            }
        }
        else
        {
            if (buyTip.activeInHierarchy) {
                buyTip.SetActive(false);
            }
        }
    }

    public void OnClick() {
        if (GameData.isInGuideScene)
        {
            // In the guide scene, firing is free and allowed only when the guide enables it.
            if (GameData.useMissileEnable) {
                GuideExeMessage.instance.CloseGuide();
                UseMissile();
            }
            return ;
        }
        GameAnalytics.EventAnaytics("Button_Click_UseMissile");

        if (GameData.propDatas[(int)PropType.Missile].propCount <= 0)
        {
            // With costCount at 5, 12 diamonds drop to 7 and the new balance is saved; below 5,
            // the shortage dialog is shown instead.
            if (GameData.diamondCount >= costCount)
            {
                GameData.diamondCount -= costCount;
                CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount, true);
                UseMissile();
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.MissileDeficiency);
            }
        }
        else
        {
            GameData.propDatas[(int)PropType.Missile].propCount--;
            CommonUtil.SetDataInt("Prop" + (int)PropType.Missile + "Count", GameData.propDatas[(int)PropType.Missile].propCount, true);
            UseMissile();
        }
    }

    private void UseMissile()
    {
        GameAnalytics.UsePropAnaytics("Prop_Missile", CostType.Diamond, costCount);

        PlayExeMessage.instance.UseMissile();
        uiButton.isEnabled = false;
        // cdTime starts at 2 and the fill at 1; UpdateCD lowers both until the fill reaches 0.
        cdTime = 2;
        cdTag.fillAmount = 1;
        InvokeRepeating("UpdateCD", 0, 0.01f);
        if (!GameData.isInGuideScene) MissionDataCollector.CollectBuyProp(1);
    }

    public void UpdateCD()
    {
        // Each call takes 0.01 off, and the fill is cdTime / 2: after 100 calls cdTime is 1 and
        // the fill 0.5. At 0 or below, the button is enabled and the repeat is cancelled.
        cdTime -= 0.01f;
        cdTag.fillAmount = cdTime / 2f;
        if (cdTag.fillAmount <= 0)
        {
            uiButton.isEnabled = true;
            CancelInvoke("UpdateCD");
        }
    }
}
