/*
 * Holds one price, as a currency type and an amount, and carries out or displays that payment.
 * Cost stores the receiver and callback, then checks the gold or diamond balance in GameData and
 * either reports success at once or opens a shortfall dialog; Yuan prices are handed, as this
 * object, to BillingManager. CostSuccess reports back through the stored callback, or, without
 * one, broadcasts to the stored receiver, so Cost or setReceiver has to run first. UpdateIcon and
 * UpdateLabel render the price, and GetHandsel credits the amount as a gift.
 */
using UnityEngine;


[System.Serializable]
public class CostInfo {

    public CostType type;
    public int value;
    public string payCode;

    public static int YuanToDiamond = 20;
    public static int DiamondToGold = 80;

    /// <summary>
    /// The icon array is indexed in CostType order. Only the entry at (int)type is shown, so an
    /// enum value of 1 activates element 1 and hides the rest.
    /// </summary>
    public void UpdateIcon(GameObject[] costIcons)
    {
        for (int i = 0; i < costIcons.Length; i++)
        {
            if (i == (int)type)
            {
                costIcons[i].SetActive(true);
            }
            else
            {
                costIcons[i].SetActive(false);
            }
        }

    }

    public void UpdateIcon(UISprite costIcon)
    {
        // GameData.costIconNames must follow the CostType order, because the enum value is used as
        // the index.
        costIcon.spriteName = GameData.costIconNames[(int)type];
    }

    public void UpdateLabel(UILabel costLabel)
    {
        // Yuan prices get two decimals, so a value of 6 shows "6.00". Other types show the bare
        // number, such as "80".
        costLabel.text = value + (type == CostType.Yuan ? ".00" : string.Empty);
    }


    /// <summary>
    /// Adds value to the current balance through Interface. Yuan and Lottery grant nothing here.
    /// </summary>
    public void GetHandsel()
    {
        switch (type)
        {
            case CostType.Gold:
                Interface.GoldChange(GameData.goldCount + value, (ondone)=> 
                { 
                
                });
                break;
            case CostType.Diamond:
                Interface.DiamondChange(UserAllInfo.allInfo.diamond + value, (ondone) =>
                {

                });
                break;
            case CostType.Yuan:
                break;
            case CostType.Lottery:
                break;
        }
    }

    /// <summary>
    /// Shared with CostSuccess, which has no parameters and depends on what Cost or setReceiver
    /// left here.
    /// </summary>
    private GameObject receiver;
    private System.Action<bool> _onDone;

    public void Cost(GameObject receiver, System.Action<bool> onDone = null)
    {
        this.receiver = receiver;
        // Kept on the instance so CostSuccess, whether it runs inside this call or is called later
        // by whoever holds this object, can reach the caller.
        this._onDone = onDone;

        switch (type)
        {
            case CostType.Gold:

                // Only a purchase short of diamonds waits in DiamondBuyQueue for a top-up.
                DiamondBuyQueue.instance.RemoveAll();
                if (GameData.goldCount >= value)
                {
                    CostSuccess();
                }
                else
                {
                    // The dialog is told the shortfall. A price of 500 with 320 gold gives 180.
                    UI.GoldDeficiencyDialog.ShortGold = value - GameData.goldCount;
                    DialogRootController.instance.ShowDialog(DialogType.GoldDeficiency);
                }

                break;

            case CostType.Diamond:

                if (GameData.diamondCount >= value)
                {
                    // Unlike the gold branch, the queue is cleared only when the diamonds are
                    // enough, so a queued purchase survives a shortfall.
                    DiamondBuyQueue.instance.RemoveAll();
                    CostSuccess();
                }
                else
                {
                    UI.DiamondDeficiencyDialog.ShortDiamond = value - GameData.diamondCount;
                    DialogRootController.instance.ShowDialog(DialogType.DiamondDeficiency);
                }
                break;
                
            case CostType.Yuan:
                BillingManager.instance.DoBilling(this);
                break;
            case CostType.Lottery:
                break;
        }
    }

    public void CostSuccess()
    {

        // A callback takes precedence, and the broadcast is used only when none was given.
        if (_onDone != null)
        {
            _onDone(true);
        }
        else
        {
            receiver.BroadcastMessage("CostSuccess");
        }
    }


    public void ShowSuccess()
    {
        // Only Yuan purchases show the success dialog, and Gold and Diamond show nothing.
        switch (type)
        {
            case CostType.Gold:

                break;
            case CostType.Diamond:
                
                break;

            case CostType.Yuan:

                DialogRootController.instance.ShowDialog(DialogType.BuySuccess);

                break;
        }

    }


    /// <summary>
    /// Lets a later CostSuccess broadcast to this object without going through Cost.
    /// </summary>
    public void setReceiver(GameObject receiver)
    {
        this.receiver = receiver;
    }

}
