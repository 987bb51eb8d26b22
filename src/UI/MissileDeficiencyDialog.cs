/*
 * Offers extra missiles for a configured cost. Start shows the price and quantity; BuyMissile
 * pays, reports the new totals to the server and then opens the BuySuccess dialog.
 */
using UnityEngine;

namespace UI
{
	public class MissileDeficiencyDialog : MonoBehaviour
	{
		// cost
		public CostInfo costInfo;
		// missile count
		public int missileCount;

		public UILabel labCostCount;

		public UILabel labMissileCount;

		public UISprite sprCostIcon;

		void Start()
		{	
			costInfo.UpdateIcon(sprCostIcon);
			costInfo.UpdateLabel(labCostCount);
			labMissileCount.text = missileCount + " 个？";
		}

		public void BuyMissile()
		{
			// cost to buy
			costInfo.Cost(gameObject,(bool isSuccess)=>{
				// The totals sent are the current missile count plus missileCount, and the current
				// diamonds minus the cost value.
				Interface.DiamondBuyProp((int)PropType.Missile,GameData.propDatas[(int)PropType.Missile].propCount + missileCount,GameData.diamondCount - costInfo.value,delegate(bool ondone) {
					CostSuccess();
			});
			});
		}

		public void CostSuccess()
		{
			DialogRootController.instance.ShowDialog(DialogType.BuySuccess);
		}
	}
}
