/*
 * Unlocks a season for its cost along the same path as the level unlock: queue the purchase, pay,
 * send the server the balance after payment, then play a sound and the unlock animation. Update
 * keeps the cost label and icon in step with seasonData, redrawing only when the value or type
 * changes.
 */
using UnityEngine;

public class UnLockSeasonButton : MonoBehaviour
{
    public SeasonData seasonData;

    public UIButton uiButton;
    public UILabel costLabel;
    public UISprite costIcon;

    public SeasonLockInfo seasonLockInfo;

    /// <summary>
    /// Starting from None and -1 means any other cost redraws the label and icon on the first
    /// Update.
    /// </summary>
    private CostType costType = CostType.None;
    private int costValue = -1;

    private void Start()
    {
        Update();
    }

    private void OnEnable()
    {
        Update();
    }

    private void Update()
    {
        if (costValue != seasonData.unlockCost.value)
        {
            costValue = seasonData.unlockCost.value;
            seasonData.unlockCost.UpdateLabel(costLabel);
        }
        if (costType != seasonData.unlockCost.type)
        {
            costType = seasonData.unlockCost.type;
            seasonData.unlockCost.UpdateIcon(costIcon);
        }
    }

    public void OnClick()
    {
        UnLockSeason();
    }

    public void UnLockSeason()
    {
        GameAnalytics.EventAnaytics("Button_Click_UnLock_Season");

        DiamondBuyQueue.instance.AddBuySeason(seasonData.unlockCost.value, this);

        seasonData.unlockCost.Cost(gameObject, delegate(bool onDone) {
            Interface.UnlockSeason(seasonData.seasonIndex, GameData.diamondCount - seasonData.unlockCost.value, delegate(bool ondone) {
                CostSuccess();
            });
        });
    }

    public void CostSuccess()
    {
        GameAnalytics.BuyPropAnaytics("UnLock_Season_" + seasonData.seasonIndex, seasonData.unlockCost.type, seasonData.unlockCost.value);

        SoundManager.instance.PlayBuySuccess();
        seasonData.unlockCost.ShowSuccess();
        StartAnimation();
    }

    public void StartAnimation()
    {
        GameData.isPlayAnimation = true;
        MenuRootController.instance.SetUnClickLayer();
        seasonLockInfo.ShowUnLockAnimation();
    }

    /// <summary>
    /// Unlocks the season and its first level, then lets clicks through again.
    /// </summary>
    public void EndAnimation()
    {
        GameData.seasonDatas[seasonData.seasonIndex].isLock = seasonData.isLock = false;
        GameData.seasonDatas[seasonData.seasonIndex].levelDatas[0].isLock = false;

        GameData.isPlayAnimation = false;
        MenuRootController.instance.SetClickLayer();
    }
}
