/*
 * Offers a yuan-priced diamond pack that covers the diamond shortfall, which is set in the static
 * ShortDiamond before enabling. Purchase and success calls are routed to that pack's button.
 */
using UnityEngine;

namespace UI
{
	public class DiamondDeficiencyDialog : MonoBehaviour
	{
		public static int ShortDiamond = 0;
		public UILabel needDiamondCount;
		public UILabel yuanCount;
		public UILabel exchangeDiamondCount;
		public BuyDiamondButton[] BuyDiamondInfos;

		BuyDiamondButton SuitableBuyButton;

		void OnEnable()
		{
			foreach(BuyDiamondButton info in BuyDiamondInfos)
			{
				// Packs are tried in array order. A pack is picked when its paid diamonds (price
				// times YuanToDiamond) plus its bonus reach ShortDiamond. If none does,
				// SuitableBuyButton and the labels keep their previous values.
				if(info.payCost.type == CostType.Yuan && ShortDiamond <= info.payCost.value*CostInfo.YuanToDiamond+ info.handselCost.value)
				{
					SuitableBuyButton = info;
					needDiamondCount.text = ShortDiamond.ToString();
					yuanCount.text = SuitableBuyButton.payCost.value + ".00";
					exchangeDiamondCount.text = (SuitableBuyButton.payCost.value*CostInfo.YuanToDiamond+ SuitableBuyButton.handselCost.value).ToString();
					break;
				}
			}
		}

		// button click
		public void BuyDiamond()
		{
		
			SuitableBuyButton.payCost.Cost(gameObject, (bool onDone)=>{
				SuitableBuyButton.CostSuccess();
			});
		}

		// if buy diamond success
		public void CostSuccess()
		{
			SuitableBuyButton.CostSuccess();
		}
	}
}
