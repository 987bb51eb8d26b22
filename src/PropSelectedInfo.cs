/*
 * Holds the prop effects for one run as flags and values, reachable through the static instance
 * that Init sets. InitSeletedProps resets every effect and returns early in the guide scene.
 * Otherwise it applies any pending random prop, then spends one unit of each stocked prop type and
 * saves the stock counts. AddPropsCount grants props through Interface and tags the analytics by
 * source. Because the random prop is applied first, a random StartSprint, Performance or
 * RevivalSprint sets its flag, and the owned prop of the same type is then skipped and not spent.
 */
using UnityEngine;

public class PropSelectedInfo : MonoBehaviour {

    public PropData[] propDatas;

    public WeaponSelectController weaponController;

    /// <summary>
    /// Each flag marks an effect as active for the run, and the float next to it carries its
    /// strength or duration. Reserve and Shield have no value.
    /// </summary>
    public bool isStartSprint;
    public float startSprintTime;


    public bool isReserve;


    public bool isShield;


    public bool isRevivalSprint;
    public float revivalSprintTime;


    public bool isPerformance;
    public float performanceValue;

    public bool isCoin;
    public float coinValue;

    public bool isNitrogen;
    public float nitrogenValue;

    public bool isAutoNitrogen;

    /// <summary>
    /// Assigned only by Init, so it stays null until Init has run.
    /// </summary>
    public static PropSelectedInfo instance;

    public void Init()
    {
        instance = this;
    }

    /// <summary>
    /// Acts on every entry whose type matches. The new count is GameData's current count plus
    /// count, so 3 owned plus 2 gives 5. The callback runs once for each matching entry and never
    /// runs when no entry matches.
    /// </summary>
    public void AddPropsCount(PropType type, int count,bool isTask, System.Action<bool> action = null)
    {
        for (int i = 0; i < propDatas.Length; i++ )
        {
            if (propDatas[i].propInfo.type == type)
            {
                // The only difference between the branches is the bonus source recorded, Task or
                // Spree.
                if(isTask)
                {
                    GameAnalytics.PropBonusAnaytics("Prop_" + type.ToString(), count, propDatas[i].buyCost.type, propDatas[i].buyCost.value,Umeng.GA.BonusSource.Task);
                }
                else
                {
                    GameAnalytics.PropBonusAnaytics("Prop_" + type.ToString(), count, propDatas[i].buyCost.type, propDatas[i].buyCost.value,Umeng.GA.BonusSource.Spree);
                }
                Interface.PropCountChange(propDatas[i].propIndex, GameData.propDatas[propDatas[i].propIndex].propCount + count, (ondone) =>
                {
                    if (action != null)
                    {
                        action(true);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Every effect is cleared first, so effects from an earlier run never carry over.
    /// </summary>
    public void InitSeletedProps()
    {
        isStartSprint = false;
        startSprintTime = 0;
        isReserve = false;
        isShield = false;
        isRevivalSprint = false;
        revivalSprintTime = 0;
        isPerformance = false;
        performanceValue = 0;
        isCoin = false;
        coinValue = 0;
        isNitrogen = false;
        nitrogenValue = 0;
        isAutoNitrogen = false;


        // In the guide scene every effect stays off, and neither the stock counts nor the pending
        // random prop are touched.
        if (GameData.isInGuideScene)
        {
            return;
        }


        // Runs before the stock loop so its flags block spending an owned prop of the same type.
        InitRandonProp();


        for (int i = 0; i < propDatas.Length; i++ )
        {
            // Entries with no stock, zero or below, are skipped and not saved.
            if (GameData.propDatas[propDatas[i].propIndex].propCount <= 0)
            {
                continue;
            }
            // Each type is applied at most once per run, even when several entries share it. Types
            // with no case here, such as Coin or Nitrogen, are neither applied nor spent.
            switch (propDatas[i].propInfo.type)
            {
                case PropType.StartSprint:
                    if (isStartSprint == false)
                    {
                        isStartSprint = true;
                        startSprintTime = propDatas[i].propInfo.value;    
                        // Only the in-memory count is decremented here, and it is written to
                        // storage after the switch.
                        GameData.propDatas[propDatas[i].propIndex].propCount--;
                        GameAnalytics.UsePropAnaytics("Prop_StartSprint", propDatas[i].buyCost.type, propDatas[i].buyCost.value);
                        MissionDataCollector.CollectBuyProp();
                    }
                    break;
                case PropType.Reserve:
                    if (isReserve == false)
                    {
                        isReserve = true;
                        GameData.propDatas[propDatas[i].propIndex].propCount--;
                        GameAnalytics.UsePropAnaytics("Prop_Reserve", propDatas[i].buyCost.type, propDatas[i].buyCost.value);
                        MissionDataCollector.CollectBuyProp();
                    }
                    break;
                case PropType.Shield:
                    if (isShield == false)
                    {
                        isShield = true;
                        GameData.propDatas[propDatas[i].propIndex].propCount--;
                        GameAnalytics.UsePropAnaytics("Prop_Shield", propDatas[i].buyCost.type, propDatas[i].buyCost.value);
                        MissionDataCollector.CollectBuyProp();
                    }
                    break;
                case PropType.RevivalSprint:
                    if (isRevivalSprint == false)
                    {
                        isRevivalSprint = true;
                        revivalSprintTime = propDatas[i].propInfo.value;
                        GameData.propDatas[propDatas[i].propIndex].propCount--;
                        GameAnalytics.UsePropAnaytics("Prop_RevivalSprint", propDatas[i].buyCost.type, propDatas[i].buyCost.value);
                        MissionDataCollector.CollectBuyProp();
                    }
                    break;
                case PropType.Performance:
                    if (isPerformance == false)
                    {
                        isPerformance = true;
                        performanceValue = propDatas[i].propInfo.value;
                        GameData.propDatas[propDatas[i].propIndex].propCount--;
                        GameAnalytics.UsePropAnaytics("Prop_Performance", propDatas[i].buyCost.type, propDatas[i].buyCost.value);
                        MissionDataCollector.CollectBuyProp();
                    }
                    break;
                 default:
                    break;
            }

            // Saved for every stocked entry, whether or not one was spent. Prop index 2 uses the
            // key "Prop2Count".
            CommonUtil.SetDataInt("Prop" + propDatas[i].propIndex + "Count",GameData.propDatas[propDatas[i].propIndex].propCount); 
        }

    }

    /// <summary>
    /// Applies the pending random prop once and then clears it, even for a type with no case.
    /// Analytics records it at a fixed Gold cost of 350.
    /// </summary>
    private void InitRandonProp()
    {
		if(GameData.randomProp == null)
		{
			return;	
		}
        switch(GameData.randomProp.type)
        {
            case PropType.Coin:
                isCoin = true;
                coinValue = GameData.randomProp.value;
                GameAnalytics.UsePropAnaytics("Prop_Random_Coin", CostType.Gold, 350);
                break;
            case PropType.StartSprint:
                isStartSprint = true;
                startSprintTime = GameData.randomProp.value;
                GameAnalytics.UsePropAnaytics("Prop_Random_StartSprint", CostType.Gold, 350);
                break;
            case PropType.Nitrogen:
                isNitrogen = true;
                nitrogenValue = GameData.randomProp.value;
                GameAnalytics.UsePropAnaytics("Prop_Random_Nitrogen", CostType.Gold, 350);
                break;
            case PropType.Performance:
                isPerformance = true;
                performanceValue = GameData.randomProp.value;
                GameAnalytics.UsePropAnaytics("Prop_Random_Performance", CostType.Gold, 350);
                break;
            case PropType.RevivalSprint:
                isRevivalSprint = true;
                revivalSprintTime = GameData.randomProp.value;
                GameAnalytics.UsePropAnaytics("Prop_Random_Revival", CostType.Gold, 350);
                break;
            case PropType.Weapon:
                // For Weapon, the value is an index into the weapon list, so 1 selects weapons[1]
                // for this run.
                GameData.selectedWeapon = weaponController.weapons[(int)GameData.randomProp.value];
                GameAnalytics.UsePropAnaytics("Prop_Random_Weapon", CostType.Gold, 350);
                break;
                
        }

        // Clears both the in-memory prop and the saved index, with -1 meaning none as RandomProp
        // reads it, so the next run does not apply it again.
        GameData.randomPropIndex = -1;
        GameData.randomProp = null;
        CommonUtil.SetDataInt("RandomPropIndex", -1);
    }


}
