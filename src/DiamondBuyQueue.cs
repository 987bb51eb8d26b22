/*
 * Holds at most one pending diamond-priced purchase and drives its confirm dialog. Each Add* call
 * first clears everything through RemoveAll, then sets one kind flag, the diamond price and the
 * requesting component, so a new request replaces any earlier one. ExecuteNext rereads the saved
 * diamond balance and, when it covers the price, fills countLabel and infoLabel and opens the
 * Confirm dialog. DoDiamondBuy then calls back into the stored component and clears the queue. The
 * static instance stays unset until Init runs.
 */
using UnityEngine;
using UI;

public class DiamondBuyQueue : MonoBehaviour{
	
	/// <summary>
	/// Set by Init; other components reach the queue through this field, for example
	/// UpdateUnitButton.UpdateUnit.
	/// </summary>
	public static DiamondBuyQueue instance;
	
	public SeasonShowController seasonController;
	
	public UILabel countLabel;
	
	public UILabel infoLabel;
	
	/// <summary>
	/// Requesters: after an Add* call only the one matching the set flag is assigned, and RemoveAll
	/// nulls all of them.
	/// </summary>
	BuyMotorButton buyMotor;
	
	WeaponSelectController buyWeapon;
	
	UnLockSeasonButton buySeason;
	
	UI.UnLockLevelButton buyLevel;

	PropShowController buyProp;

    BuyGoldButton buyGold;

    UpdateUnitButton updateUnit;

    AllUpdateMotorButton allUpdateUnit;
	
	/// <summary>
	/// Kind flags; at most one is true at a time, and ExecuteNext and DoDiamondBuy test them in
	/// this fixed order.
	/// </summary>
	bool isBuyMotor = false;
	
	bool isBuyMissile = false;
	
	bool isBuyCactus = false;
	
	bool isBuySeason = false;

	bool isBuyLevel = false;

    bool isBuyGold = false;

    bool isUpdateUnit = false;

    bool isAllUpdateUnit = false;

    /// <summary>
    /// Price in diamonds of the pending purchase; 0 means nothing is pending, which makes
    /// ExecuteNext do nothing.
    /// </summary>
    int needDiamondCount = 0;
	
	public void Init(){
        instance = this;
	}
	
	/// <summary>
	/// The explicit false assignments repeat what RemoveAll has just done; only the one true flag,
	/// the price and the requester matter.
	/// </summary>
	public void AddBuyMotor(int needCount, BuyMotorButton buyMotor){
		RemoveAll();
		isBuyMotor = true;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyLevel = false;
		isBuyGold = false;
        isUpdateUnit = false;
        isAllUpdateUnit = false;
        needDiamondCount = needCount;
		this.buyMotor = buyMotor;
	}

    public void AddBuyMissile(int needCount, PropShowController buyProp)
    {
        RemoveAll();
        isBuyMotor = false;
        isBuyMissile = true;
        isBuyCactus = false;
        isBuySeason = false;
        isBuyLevel = false;
        isBuyGold = false;
        isUpdateUnit = false;
        isAllUpdateUnit = false;
        needDiamondCount = needCount;
        this.buyProp = buyProp;
    }

    public void AddBuyCactus(int needCount, WeaponSelectController buyWeapon)
	{
		RemoveAll();
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = true;
		isBuySeason = false;
		isBuyLevel = false;
		isBuyGold = false;
		isUpdateUnit = false;
		isAllUpdateUnit = false;
		needDiamondCount = needCount;
		this.buyWeapon = buyWeapon;
	}
	
	public void AddBuySeason(int needCount, UnLockSeasonButton buySeason){
		RemoveAll();
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = true;
		isBuyLevel = false;
		isBuyGold = false;
		isUpdateUnit = false;
		isAllUpdateUnit = false;
		needDiamondCount = needCount;
		this.buySeason = buySeason;
	}
	
	public void AddBuyLevel(int needCount, UI.UnLockLevelButton buyLevel){
		RemoveAll();
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyLevel = true;
		isBuyGold = false;
		isUpdateUnit = false;
		isAllUpdateUnit = false;
		needDiamondCount = needCount;
		this.buyLevel = buyLevel;
	}

    public void AddBuyGold(int needCount, BuyGoldButton buyGold)
    {
        RemoveAll();
        isBuyMotor = false;
        isBuyMissile = false;
        isBuyCactus = false;
        isBuySeason = false;
        isBuyLevel = false;
        isBuyGold = true;
        isUpdateUnit = false;
        isAllUpdateUnit = false;
        needDiamondCount = needCount;
        this.buyGold = buyGold;
    }

    public void AddUpdateUnit(int needCount, UpdateUnitButton updateUnit)
    {
        RemoveAll();
        isBuyMotor = false;
        isBuyMissile = false;
        isBuyCactus = false;
        isBuySeason = false;
        isBuyLevel = false;
        isBuyGold = false;
        isUpdateUnit = true;
        isAllUpdateUnit = false;
        needDiamondCount = needCount;
        this.updateUnit = updateUnit;
    }

    public void AddAllUpdateUnit(int needCount, AllUpdateMotorButton allUpdateUnit)
    {
        RemoveAll();
        isBuyMotor = false;
        isBuyMissile = false;
        isBuyCactus = false;
        isBuySeason = false;
        isBuyLevel = false;
        isBuyGold = false;
        isUpdateUnit = false;
        isAllUpdateUnit = true;
        needDiamondCount = needCount;
        this.allUpdateUnit = allUpdateUnit;
    }

    public void RemoveAll(){
		isBuyMotor = false;
		isBuyMissile = false;
		isBuyCactus = false;
		isBuySeason = false;
		isBuyLevel = false;
        isBuyGold = false;
        isUpdateUnit = false;
        isAllUpdateUnit = false;
        buyMotor = null;
		buyProp = null;
		buySeason = null;
		buyLevel = null;
		buyWeapon = null;
        buyGold = null;
        updateUnit = null;
        allUpdateUnit = null;
		needDiamondCount = 0;
	}
	
	/// <summary>
	/// Opens the dialog only when needDiamondCount is positive and the stored "DiamondCount" value
	/// (default 0) is at least that price. That stored value first overwrites
	/// GameData.diamondCount. For example, a price of 50 with 40 saved shows nothing and leaves the
	/// request queued.
	/// </summary>
	public void ExecuteNext(){
		if(needDiamondCount > 0){
			GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 0);
			if(GameData.diamondCount >= needDiamondCount){
				// Set before the kind-specific text, so the dialog shows the price whichever
				// branch runs.
				countLabel.text = needDiamondCount + "";
				if(isBuyMotor){
					infoLabel.text = "购买赛车“"+MotorShowController.instance.SelectedMotor().motorName+"”？";
					GameData.isFromMotorView = true;
					// A motor that is already unlocked gets its text set but no dialog opened.
					if(MotorShowController.instance.SelectedMotor().isLock){
						DialogRootController.instance.ShowDialog(DialogType.Confirm);
					}
				}else
				if(isBuyMissile){
					infoLabel.text = "购买道具“导弹”？";
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else
				if(isBuyCactus){
					infoLabel.text = "购买武器“仙人掌”？";
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else
				if(isBuySeason){
					infoLabel.text = "解锁赛季“"+seasonController.SelectedSeason().seasonName+"”？";
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else
				if(isBuyLevel){
					// The level name is read from the queued button itself, so buyLevel must still
					// be set when this runs.
					infoLabel.text = "解锁关卡“"+buyLevel.levelInfo.labLevelName.text+"”？";
					DialogRootController.instance.ShowDialog(DialogType.Confirm);
				}else
                if (isBuyGold)
                {
                    // The gold amount is the pay cost times CostInfo.DiamondToGold plus
                    // handselCost.value. For example, 10 at a rate of 100 plus 50 shows 1050.
                    infoLabel.text = "兑换" + (buyGold.payCost.value * CostInfo.DiamondToGold + buyGold.handselCost.value) + "金币？";
                    DialogRootController.instance.ShowDialog(DialogType.Confirm);
                }else
                if(isUpdateUnit){
                    infoLabel.text = "升级赛车？";
                    DialogRootController.instance.ShowDialog(DialogType.Confirm);
                }else
                if (isAllUpdateUnit)
                {
                    infoLabel.text = "一键升满？";
                    DialogRootController.instance.ShowDialog(DialogType.Confirm);
                }
			}
		}
	}

	/// <summary>
	/// Runs after confirmation. It invokes the stored requester's own purchase method (OnClick for
	/// levels and the all-upgrade button) and skips a null requester. It then always clears the
	/// queue, so a second call does nothing until a new Add* call.
	/// </summary>
	public void DoDiamondBuy(){
		if(isBuyMotor){
			if(buyMotor != null){
				buyMotor.BuyMotor();
			}
		}else
		if(isBuyMissile){
			if(buyProp != null){
				buyProp.BuyProp();
			}
		}else
		if(isBuyCactus){
			if(buyWeapon != null){
				buyWeapon.BuySelectedWeapon();
			}
		}else
		if(isBuySeason){
			if(buySeason != null){
				buySeason.UnLockSeason();
			}
		}else
		if(isBuyLevel){
			if(buyLevel != null){
				buyLevel.OnClick();
			}
		}else
        if (isBuyGold)
        {
            if (buyGold != null)
            {
                buyGold.BuyGold();
            }
        }else
        if(isUpdateUnit){
            if (updateUnit != null)
            {
                updateUnit.UpdateUnit();
            }
        }else
        if (isAllUpdateUnit)
        {
            if (allUpdateUnit != null)
            {
                allUpdateUnit.OnClick();
            }
        }
		RemoveAll();
	}
	
}
