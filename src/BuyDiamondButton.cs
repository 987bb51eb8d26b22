/*
 * Shows a diamond pack's price and bonus and buys it with real money. OnClick has payCost charge
 * the payment, and CostSuccess then credits the diamonds, plays feedback and retries any queued
 * diamond purchase.
 */
using UnityEngine;

public class BuyDiamondButton : MonoBehaviour
{
	public UILabel buyCountLabel;

	public CostInfo handselCost;

	public UILabel handselCountLabel;

	public CostInfo payCost;

	public UILabel payCountLabel;

	public bool isHot;

	public GameObject hotTag;

	private void Start()
	{
		// Without a count label nothing is filled; the later early return, with no bonus label,
		// also skips the price label and hot tag.
		if (!buyCountLabel)
		{
			return;
		}
		buyCountLabel.text = "x" + (payCost.value * CostInfo.YuanToDiamond + handselCost.value);
		if (!handselCountLabel)
		{
			return;
		}
		if (handselCost.type != CostType.None)
		{
			// The bonus share is the gift measured against the base diamonds; for example, a base
			// of 60 diamonds with a gift of 6 gives 100*6/60 = 10%.
			handselCountLabel.text = "已送[FFF000]" + Mathf.CeilToInt((float)(100 * handselCost.value / (payCost.value * CostInfo.YuanToDiamond))) + "%[-]";
		}
		else
		{
			handselCountLabel.text = "全价";
		}
		payCountLabel.text = payCost.value + ".00";
		hotTag.SetActive(isHot);
	}

	public void OnClick()
	{
		BuyDiamond();
	}

	public void BuyDiamond()
	{
		GameAnalytics.EventAnaytics("Button_Click_BuyDiamond");
		payCost.Cost(gameObject, null);
	}

	public void CostSuccess()
	{
		GameAnalytics.BuyPropAnaytics("Buy_Diamond", payCost.type, payCost.value);
		// The new total is the current count plus the payment converted to diamonds plus the gift.
		Interface.DiamondChange(GameData.diamondCount + payCost.value * CostInfo.YuanToDiamond + handselCost.value, (bool ondone) => {
			SoundManager.instance.PlayBuySuccess();
			payCost.ShowSuccess();
			// A purchase that lacked diamonds is offered again now that they have arrived.
			DiamondBuyQueue.instance.ExecuteNext();
		});
		Interface.HasRechargeDiamond(null);
	}
}
