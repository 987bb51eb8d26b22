/*
 * Shop slot for one prop. Start fills in the description and price once. OnEnable and each
 * completed purchase reload propData and refresh the stock count and the button text for free or
 * paid. BuyProp takes the free, diamond or gold path and passes the new count and remaining
 * balance to Interface. Its callback calls CostSuccess, which logs the purchase and rolls a random
 * prop when this slot's type is None.
 */
using UnityEngine;

public class PropShowController : MonoBehaviour {

    public PropData propData;

    public GameObject numTag;
    public UILabel numLabel;
    
    public UILabel costLabel;
    public UISprite costIcon;

    public UILabel descriptionLabel;

    public UILabel labBuyBtn;

	// Use this for initialization
	void Start () {
        SetInfo();
	}

    void OnEnable()
    {
        UpdateInfo();
    }

    void SetInfo()
    {

        // LoadData has to run before any propData field is read, so the values are current.
        propData.LoadData();

        descriptionLabel.text = UI.UIInfo.GetPropDescription(propData.propInfo);


        propData.buyCost.UpdateIcon(costIcon);

        propData.buyCost.UpdateLabel(costLabel);

        UpdateInfo();
        
    }

    void UpdateInfo()
    {
        propData.LoadData();

        ShowNum();


        if (propData.isFree == true)
        {
            labBuyBtn.text = "免费";
        }
        else
        {
            labBuyBtn.text = "购买";
        }

    }

    void ShowNum()
    {
        // The None slot sells a random prop rather than stock, so it has no count to show.
        if (propData.propInfo.type == PropType.None)
        {
            numTag.SetActive(false);
        }
        else
        {
            numTag.SetActive(true);
            numLabel.text = propData.propCount.ToString();
        }
    }


    public void BuyProp()
    {

        GameAnalytics.EventAnaytics("Button_Click_Buy" + propData.propInfo.type);

        if (propData.isFree)
        {

            // A free claim only raises the count by one and changes no balance.
            Interface.PropFree(propData.propIndex, false, propData.propCount + 1, (ondone) =>
            {
                CostSuccess();
            });
        }
        else
        {
            if (propData.buyCost.type == CostType.Diamond)
            {
                if (GameData.diamondCount >= propData.buyCost.value)
                {
                    // The new count and balance are computed here. With 50 diamonds, a price of 30
                    // and 2 owned, the call sends 3 owned and 20 left.
                    Interface.DiamondBuyProp(propData.propIndex, propData.propCount + 1, GameData.diamondCount - propData.buyCost.value, (ondone) =>
                    {
                        CostSuccess();
                    });                 
                }
                else
                {
                    // The short purchase is queued with this controller for a top-up, and the
                    // dialog is told the shortfall.
                    DiamondBuyQueue.instance.AddBuyMissile(propData.buyCost.value, this);
                    UI.DiamondDeficiencyDialog.ShortDiamond = propData.buyCost.value - GameData.diamondCount;
                    DialogRootController.instance.ShowDialog(DialogType.DiamondDeficiency);
                }
            }

            // A separate if rather than else. A cost type matches at most one branch, and any
            // other type, such as Yuan, does nothing.
            if (propData.buyCost.type == CostType.Gold)
            {
                if (GameData.goldCount >= propData.buyCost.value)
                {
                    Interface.GoldBuyProp(propData.propIndex, propData.propCount + 1, GameData.goldCount - propData.buyCost.value, (ondone) =>
                    {
                        CostSuccess();
                    });              
                }
                else
                {
                    UI.GoldDeficiencyDialog.ShortGold = propData.buyCost.value - GameData.goldCount;
                    DialogRootController.instance.ShowDialog(DialogType.GoldDeficiency);
                }
            }
        }
    }

    public void CostSuccess()
    {
        GameAnalytics.BuyPropAnaytics("Prop_" + propData.propInfo.type, propData.buyCost.type, propData.buyCost.value);

        // Buying the None slot replaces any pending random prop with a new roll.
        if (propData.propInfo.type == PropType.None)
        {
            RandomProp.instance.GetRandomProp();
        }

        UpdateInfo();
    }
}
