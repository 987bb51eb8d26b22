using UnityEngine;

/// <summary>
/// The weapon screen: weapons lines up with GameData.weaponDatas; the shown one is GameData.weaponShowIndex.
/// </summary>
public class WeaponSelectController : MonoBehaviour
{
    public static WeaponSelectController instance;

    public WeaponData[] weapons;

    void Awake()
    {
        instance = this;
        GameData.selectedWeapon = weapons[GameData.weaponShowIndex];
    }

    /// <summary>
    /// Moves the selection to the last weapon the player owns (weapon 0 is always owned).
    /// </summary>
    public void UpdateSelectedWeapon()
    {
        int index = 0;
        for (int i = weapons.Length - 1; i > 0; i--)
        {
            if (GameData.weaponDatas[i].weaponCount > 0 || GameData.weaponDatas[i].isForever)
            {
                index = i;
                break;
            }
        }
        UserAllInfo.allInfo.weaponShowIndex = GameData.weaponShowIndex = index;
        GameData.selectedWeapon = weapons[index];
    }

    /// <summary>
    /// Buys one of the shown weapon at its price; short of diamonds, the purchase waits in DiamondBuyQueue.
    /// </summary>
    public void BuySelectedWeapon()
    {
        int index = GameData.weaponShowIndex;
        CostInfo cost = weapons[index].buyCost;
        DiamondBuyQueue.instance.AddBuyCactus(cost.value, this);
        cost.Cost(gameObject, delegate(bool done)
        {
            int count = GameData.weaponDatas[index].weaponCount + 1;
            if (cost.type == CostType.Gold)
            {
                Interface.GoldBuyWeapon(index, count, GameData.goldCount - cost.value);
            }
            else
            {
                Interface.DiamondBuyWeapon(index, count, GameData.diamondCount - cost.value);
            }
            cost.ShowSuccess();
        });
    }
}
