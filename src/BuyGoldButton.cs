/*
 * Shows a gold pack that is bought with diamonds and spends them. BuyGold registers the purchase
 * with DiamondBuyQueue and then charges payCost. Once the charge is paid, Interface receives the
 * reduced diamond total and the gold total with the converted amount and the gift added.
 */
using UnityEngine;

public class BuyGoldButton : MonoBehaviour
{
	public UILabel buyCountLabel;

	public CostInfo handselCost;

	public UILabel handselCountLabel;

	public CostInfo payCost;

	public UILabel payCountLabel;

	private void Start()
	{
		buyCountLabel.text = "x" + (payCost.value * CostInfo.DiamondToGold + handselCost.value);
		if (handselCost.type != CostType.None)
		{
			// For example, a base of 200 gold with a gift of 20 gives 100*20/200 = 10%.
			handselCountLabel.text = "已送[FFF000]" + Mathf.CeilToInt((float)(100 * handselCost.value / (payCost.value * CostInfo.DiamondToGold))) + "%[-]";
		}
		else
		{
			handselCountLabel.text = "全价";
		}
		payCountLabel.text = payCost.value.ToString();
	}

	public void BuyGold()
	{
		GameAnalytics.EventAnaytics("Button_Click_BuyGold");
		// Queued before charging, so a purchase that lacks diamonds can be offered again after a
		// diamond top-up.
		DiamondBuyQueue.instance.AddBuyGold(payCost.value, this);
		// This callback performs the same totals update as CostSuccess.
		payCost.Cost(gameObject, (bool buyGold) => {
			GameAnalytics.BuyPropAnaytics("Buy_Gold", payCost.type, payCost.value);
			Interface.DiamondBuyGold(GameData.diamondCount - payCost.value, GameData.goldCount + payCost.value * CostInfo.DiamondToGold + handselCost.value, (bool ondone) => SoundManager.instance.PlayBuySuccess());
		});
	}

	public void CostSuccess()
	{
		GameAnalytics.BuyPropAnaytics("Buy_Gold", payCost.type, payCost.value);
		Interface.DiamondBuyGold(GameData.diamondCount - payCost.value, GameData.goldCount + payCost.value * CostInfo.DiamondToGold + handselCost.value, (bool ondone) => SoundManager.instance.PlayBuySuccess());
	}
}
