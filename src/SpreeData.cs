/*
 * Displays one bundle offer and handles its purchase. Each SpreeItem describes a reward and is
 * drawn into the SpreeContainer with the same index. OnEnable fills in icons, counts, gift tags
 * and the price labels. CostSpree pays through CostInfo.Cost with a callback. CostSuccess then
 * chooses the Interface purchase by the dialog type currently open. When that completes, the
 * current dialog is closed, this object is handed to SpreeSuccessDialog and the success dialog
 * opens.
 */
using UnityEngine;

/// <summary>
/// For Motor items, count is not a quantity but the motor id passed to GetMotorDataFromBack, which
/// also forms the icon name.
/// </summary>
[System.Serializable]
public class SpreeItem
{
    public SpreeType type;
    public int count;
    public bool isHandsel;
}

/// <summary>
/// UI slot for one item. Its position in the array pairs it with the item at the same index.
/// </summary>
[System.Serializable]
public class SpreeContainer
{
    public UISprite iconSprite;
    public UILabel countLabel;
    public GameObject handselTag;
}

public class SpreeData : MonoBehaviour {


    public CostInfo buyCost;
    public UILabel nowCountLabel;

    public int originCost;
    public UILabel originCountLabel;

    public UILabel labMotorName;
    public UISprite sprMotorIcon;


    public SpreeItem[] items;
    public SpreeContainer[] containers;

    /// <summary>
    /// Overwritten with the current dialog type on each successful purchase.
    /// </summary>
    public DialogType spreeType;


    void Start ()
    {   
        // OnEnable already runs before Start, so the first activation refreshes twice.
        OnEnable();
	}
    void OnEnable()
    {  
        UpdateShow(items, containers);
        UpdateLable();
    }

    public void UpdateShow(SpreeItem[] spreeItems, SpreeContainer[] spreeContainers)
    {
        // Loops over the items, so containers must be at least as long as items. Extra containers
        // are left untouched.
        for(int i = 0; i < spreeItems.Length; i++)
        {
            ShowIcon(spreeItems[i].type, spreeContainers[i].iconSprite, spreeItems[i].count);
            ShowCount(spreeItems[i].count, spreeContainers[i].countLabel, spreeItems[i].type);
            ShowHandsel(spreeItems[i].isHandsel, spreeContainers[i].handselTag);
        }

    }

    void UpdateLable()
    {
        // A value of 0 is shown as 0.1 yuan rather than 0. Otherwise a value of 6 shows 6 yuan.
        if (buyCost.value == 0)
        {
            nowCountLabel.text = "仅需0.1元";
        }
        else
        {
            nowCountLabel.text = "仅需" + buyCost.value + "元";
        }
        originCountLabel.text = "原价" + originCost + "元，";
    }

    public void ShowIcon(SpreeType type,UISprite iconSprite, int count)
    {
        switch (type)
        {
            case SpreeType.Gold:
                iconSprite.spriteName = "Icon_UI_More_Gold";
                break;
            case SpreeType.Diamond:
                iconSprite.spriteName = "Icon_UI_More_Gem";
                break;
            case SpreeType.Prop_StartSprint:
                iconSprite.spriteName = "Icon_Prop_StartSprint";
                break;
            case SpreeType.Prop_Reserve:
                iconSprite.spriteName = "Icon_Prop_Reserve_Doubled";
                break;
            case SpreeType.Prop_Shield:
                iconSprite.spriteName = "Icon_Prop_Shield";
                break;
            case SpreeType.Prop_RevivalSprint:
                iconSprite.spriteName = "Icon_Prop_RevivalSprint";
                break;
            case SpreeType.Prop_Performance:
                iconSprite.spriteName = "Icon_Prop_Performance";
                break;
            case SpreeType.Prop_Missile:
                iconSprite.spriteName = "Icon_Prop_Missile";
                break;
            case SpreeType.Weapon_Bat:
                iconSprite.spriteName = "Icon_Weapon_Bat_Small";
                break;
            case SpreeType.Weapon_Chain:
                iconSprite.spriteName = "Icon_Weapon_Chain_Small";          
                break;
            case SpreeType.Weapon_Cactus:
                iconSprite.spriteName = "Icon_Weapon_Cactus_Small";
                break;
            case SpreeType.Motor:
                // The motor id forms the sprite name, so count 3 gives "Icon_Motor_3".
                iconSprite.spriteName = "Icon_Motor_"+count;
                break;
            default:
                // An unknown type is logged and the sprite is left as it was.
                Debug.Log("Error");
                break;
        }
    }

    public void ShowCount(int count, UILabel countLabel,SpreeType type)
    {

        // Motor items also fill the shared name label and grade icon. With more than one motor
        // item, the last one drawn wins.
        if (type == SpreeType.Motor)
        {
            countLabel.text = "x1";
            labMotorName.text = MotorShowController.instance.GetMotorDataFromBack(count).motorName;
            UI.UIInfo.SetMotorGradeIcon(sprMotorIcon, MotorShowController.instance.GetMotorDataFromBack(count).motorGrade);
        }
        else
        {
            countLabel.text = "x" + count;
        }
    }

    public void ShowHandsel(bool isHandsel, GameObject handselTag)
    {
        handselTag.SetActive(isHandsel);
    }


    public void CostSpree()
    {

        GameAnalytics.EventAnaytics("Button_Click_Buy" + DialogRootController.instance.CurrentType());

        // Passes a callback, so CostSuccess here never falls back to broadcasting to gameObject.
        buyCost.Cost(gameObject, (onDone) =>
        {
            CostSuccess();        
        });
    }

    public void CostSuccess()
    {
        GameAnalytics.BuyPropAnaytics(DialogRootController.instance.CurrentType().ToString(), buyCost.type, buyCost.value);
        // The dialog type is read when payment completes, so the spree dialog must still be the
        // current one at that point. For Yuan, that point comes after billing.
        spreeType = DialogRootController.instance.CurrentType();

        // Any dialog type not listed grants nothing and shows no success dialog.
        switch (spreeType)
        {
            case DialogType.BlessSpree:
                Interface.BuyBlessSpree((ondone) =>
                {
                    // Set to false on every branch, marking the result as a purchase rather than a
                    // gift.
                    SpreeSuccessDialog.isHansel = false;
                    ShowSpreeSuccess();
                });
                break;
            case DialogType.BigSpree:
                Interface.BuyBigSpree((ondone) =>
                {
                    SpreeSuccessDialog.isHansel = false;
                    ShowSpreeSuccess();
                });
                break;
            case DialogType.ValueSpree:
                Interface.BuyValueSpree((ondone) =>
                {
                    SpreeSuccessDialog.isHansel = false;
                    ShowSpreeSuccess();
                });
                break;
            case DialogType.MissileSpree:
                Interface.BuyMissileSpree((ondone) =>
                {
                    SpreeSuccessDialog.isHansel = false;
                    ShowSpreeSuccess();
                });
                break;
            case DialogType.GoldSpree:
                Interface.BuyGoldSpree((ondone) =>
                {
                    SpreeSuccessDialog.isHansel = false;
                    ShowSpreeSuccess();
                });
                break;
            case DialogType.WeaponSpree:
                Interface.BuyWeaponSpree((ondone) =>
                {
                    SpreeSuccessDialog.isHansel = false;
                    ShowSpreeSuccess();
                });
                break;
            case DialogType.FirstSpree:
                Interface.BuyFirstSpree((ondone) =>
                {
                    SpreeSuccessDialog.isHansel = false;
                    ShowSpreeSuccess();
                });
                break;
            case DialogType.MotorASpree:
                Interface.BuyMotorASpree((ondone) =>
                {
                    SpreeSuccessDialog.isHansel = false;
                    ShowSpreeSuccess();
                });
                break;
            case DialogType.MotorSSpree:
                Interface.BuyMotorSSpree((ondone) =>
                {
                    SpreeSuccessDialog.isHansel = false;
                    ShowSpreeSuccess();
                });
                break;
        }
        
    }

    public void ShowSpreeSuccess()
    {
        // The spree dialog is closed before the success dialog opens, and SpreeSuccessDialog reads
        // its contents from this object.
        DialogRootController.instance.CloseDialog();
        
        SpreeSuccessDialog.spreeData = this;
        SoundManager.instance.PlayBuySuccess();
        DialogRootController.instance.ShowDialog(DialogType.SpreeSuccess);

    }





}
