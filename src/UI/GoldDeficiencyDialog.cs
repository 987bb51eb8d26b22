/*
 * Same selection as the diamond dialog, applied to gold. The first diamond-priced pack in
 * BuyGoldInfos whose price times DiamondToGold plus its bonus covers the static ShortGold is
 * chosen and its numbers are shown. Purchase and success calls are forwarded to that pack's
 * button.
 */
using UnityEngine;

namespace UI
{
	public class GoldDeficiencyDialog : MonoBehaviour
	{
		public static int ShortGold = 0;
		public UILabel needGoldCount;
		public UILabel diamondCount;
		public UILabel exchangeGoldCount;
		public BuyGoldButton[] BuyGoldInfos;
		public BuyGoldButton SuitableBuyButton;

		// init short part
		void OnEnable()
		{
			foreach(BuyGoldButton info in BuyGoldInfos)
			{
				if(info.payCost.type == CostType.Diamond && ShortGold <= info.payCost.value*CostInfo.DiamondToGold + info.handselCost.value)
				{
					SuitableBuyButton = info;
					needGoldCount.text = ShortGold.ToString();
					diamondCount.text = SuitableBuyButton.payCost.value.ToString();
					exchangeGoldCount.text = (SuitableBuyButton.payCost.value * CostInfo.DiamondToGold + SuitableBuyButton.handselCost.value).ToString();
					break;
				}
			}
		}
		

		// button call
		public void BuyGold()
		{
		
			SuitableBuyButton.BuyGold();
		}
		
		// if buy gold success
		public void CostSuccess()
		{
			SuitableBuyButton.CostSuccess();
		}
		

	}
}
