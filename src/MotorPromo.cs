using UnityEngine;

/// <summary>
/// Offers a motor on its own promo panel (MotorPromoDialog), outside the store; the motor offered becomes the
/// selected one, which the promo's buy button buys.
/// </summary>
public class MotorPromo : MonoBehaviour
{
    public static MotorPromo instance;

    public GameObject promoDialog;

    void Awake()
    {
        instance = this;
    }

    public void ShowPromoWithoutStore(int motorIndex)
    {
        MotorData motor = MotorShowController.instance.GetMotorDataFromBack(motorIndex);
        MotorPromoDialog.motorData = motor;
        UserAllInfo.allInfo.motorShowIndex = System.Array.IndexOf(MotorShowController.instance.Motors, motor.gameObject);
        promoDialog.SetActive(true);
    }

    /// <summary>
    /// Offers one of the promo motors (GameData.allPromoMotorId) that is still locked.
    /// </summary>
    public void ShowRandomPromoWithoutStore()
    {
        System.Collections.Generic.List<int> locked = new System.Collections.Generic.List<int>();
        foreach (int id in GameData.allPromoMotorId)
        {
            if (GameData.motorDatas[id].isLock)
            {
                locked.Add(id);
            }
        }
        if (locked.Count > 0)
        {
            ShowPromoWithoutStore(locked[Random.Range(0, locked.Count)]);
        }
    }
}
