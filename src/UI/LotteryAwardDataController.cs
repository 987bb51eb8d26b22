/*
 * Fills one award cell from LotteryController's award list at index AwardId. It sets the icon and
 * label, and returns the motor id for a motor award or -1 for anything else.
 */
using UnityEngine;

namespace UI
{
	public class LotteryAwardDataController : MonoBehaviour
	{
		/// <summary>
		/// 奖品Id
		/// </summary>
		[HideInInspector]
		public int AwardId;
		
		/// <summary>
		/// 图标
		/// </summary>
		public UISprite Icon;
		
		/// <summary>
		/// Label
		/// </summary>
		public UILabel Label;
		
		/// <summary>
		/// 根据相关的ID获取信息
		/// </summary>
		public int GetAwardDetailById()
		{
			// AwardId must be a valid index into lotteryAwardDatas, and the entry is cast to
			// LotteryAwardData.
			LotteryAwardData award = (LotteryAwardData)LotteryController.instance.lotteryAwardDatas[AwardId];
			//如果是抽奖得车
			if (award.awardType == LotteryAwardType.Motor)
			{
				// For a motor award, count holds the motor id: count 3 gives sprite "Icon_Motor_3"
				// and a return value of 3.
				Icon.spriteName = "Icon_Motor_" + award.count;
				Label.text = CommonUtil.GetMotorNameByMotorId(award.count);
				//返回该车的id
				return award.count;
			}
			//如果是抽奖得物品
			else
			{
				Icon.spriteName = UIInfo.GetPropWeaponSpriteNameByLotteryType(award.awardType);
				Label.text = UIInfo.GetPropWeaponLabelByLotteryType(award.awardType) + " x " + award.count;
				// -1 marks a non-motor award, and callers test for a result of 0 or more.
				return -1;
			}
		}
	}
}
