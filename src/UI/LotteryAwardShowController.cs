/*
 * Reveals lottery results one cell at a time. OnEnable shows the repeat price for the current
 * lottery type, hides the buttons, and starts a repeating generateAward. Each tick adds one award
 * cell and advances AwardId. A motor award stops the sequence and opens the motor dialog. When the
 * count is reached, the Cancel and Again buttons appear. Cancel and LotteryTenAgain reset AwardId
 * and destroy the cells.
 */
using UnityEngine;

namespace UI
{
	public class LotteryAwardShowController : MonoBehaviour
	{
		/// <summary>
		/// 单例
		/// </summary>
		public static LotteryAwardShowController instance;
	
		/// <summary>
		/// 抽奖类型
		/// </summary>
		public static LotteryType currentLotteryType;
	
		/// <summary>
		/// 继续幸运金抽奖按钮
		/// </summary>
		public LotteryStartButton goldLotteryStartButton;
	
		/// <summary>
		/// 继续幸运钻抽奖按钮
		/// </summary>
		public LotteryStartButton diamondLotteryStartButton;
	
		/// <summary>
		/// 取消按钮
		/// </summary>
		public GameObject CancelButton;
	
		/// <summary>
		/// 继续按钮
		/// </summary>
		public GameObject AgainButton;
		
		/// <summary>
		/// 继续抽奖的图标
		/// </summary>
		public UISprite sprIcon;
		
		/// <summary>
		/// 继续抽奖的价格
		/// </summary>
		public UILabel AgainCost;
		
		/// <summary>
		/// 奖品父活动
		/// </summary>
		public GameObject LotteryAward;
	
		/// <summary>
		/// 奖励池个数
		/// </summary>
		private int AwardId;
	
		/// <summary>
		/// 单抽标识
		/// </summary>
		[HideInInspector]
		public bool onlyOne;
		
		void Awake()
		{
			instance = this;
		}
		
		/// <summary>
		/// Any type other than gold shows the diamond price.
		/// </summary>
		void OnEnable()
		{
			//更新价格显示
			switch(currentLotteryType)
			{
			case LotteryType.DiamondLottery:
				diamondLotteryStartButton.lotteryCostInfo.UpdateIcon(sprIcon);
				diamondLotteryStartButton.lotteryCostInfo.UpdateLabel(AgainCost);
				break;
			case LotteryType.GoldLottery:
				goldLotteryStartButton.lotteryCostInfo.UpdateIcon(sprIcon);
				goldLotteryStartButton.lotteryCostInfo.UpdateLabel(AgainCost);
				break;
			default:
				diamondLotteryStartButton.lotteryCostInfo.UpdateIcon(sprIcon);
				diamondLotteryStartButton.lotteryCostInfo.UpdateLabel(AgainCost);
				break;
			}
		
		
			CancelButton.SetActive(false);
			AgainButton.SetActive(false);
			// With exactly one award, cells use a 0.2 s interval and a count of 1; otherwise they
			// use 0.3 s and a count of 10. The first cell always appears after 0.5 s.
			if(LotteryController.instance.lotteryAwardDatas.Count == 1)
			{
				onlyOne = true;
				InvokeRepeating("generateAward", 0.5f, 0.2f);
			}
			else
			{
				onlyOne = false;
				InvokeRepeating("generateAward", 0.5f, 0.3f);
			}
		}
		
		void OnDisable()
		{
			// Stops the reveal when the dialog is hidden, so no ticks run while it is closed.
			CancelInvoke("generateAward");
		}
		
		/// <summary>
		/// 将当前的奖励销毁掉
		/// </summary>
		private void destoryAwards()
		{
			foreach(Transform item in LotteryAward.transform)
			{
				GameObject.Destroy(item.gameObject);
			}
		}
	
		public void generateAward()
		{
			if(!onlyOne)
				generateByCount(10);
			else
				generateByCount(1);
		}
	
		/// <summary>
		/// 产生指定个数的奖励
		/// </summary>
		/// <param name="count">Count.</param>
		private void generateByCount(int count)
		{
			// With 10 awards at 0.3 s, cells appear from 0.5 s to 3.2 s, and the 11th tick, at 3.5
			// s, shows the buttons and stops.
			if(AwardId < count)
			{
				GameObject award = NGUITools.AddChild(LotteryAward, Resources.Load("LotteryAwardData") as GameObject);
				LotteryAwardDataController awardController = award.GetComponent<LotteryAwardDataController>();
				awardController.AwardId = AwardId;
				// GetAwardDetailById fills the cell and returns 0 or more only for a motor.
				// Calling it again below sets the same sprite and label a second time to get the
				// id.
				if( awardController.GetAwardDetailById() >= 0)//是车 提示并且停止
				{
					CancelInvoke("generateAward");
					DialogRootController.instance.CloseDialog();
									
					LotteryGetMotorDialog.motorIndex = awardController.GetAwardDetailById();
					DialogRootController.instance.ShowDialog(DialogType.LotteryGetMotorDialog);
				}
				// AwardId advances even after a motor stops the sequence.
				AwardId ++;
			}
			else
			{
				CancelInvoke("generateAward");
				CancelButton.SetActive(true);
				AgainButton.SetActive(true);
			}
		}
	
	
		/// <summary>
		/// 确定按钮
		/// </summary>
		public void Cancel()
		{
			//清理关闭
			AwardId = 0;
			// AwardId is reset before the cells are cleared, so the next OnEnable starts from
			// index 0.
			destoryAwards();
			DialogRootController.instance.CloseDialog();
			MenuRootController.instance.ShowMenu(MenuType.LOTTERY);
		}
	
		/// <summary>
		/// 继续幸运抽按钮
		/// </summary>
		public void LotteryTenAgain()
		{
			//再次进行抽奖
			AwardId = 0;
			// After resetting and closing, the lottery is restarted through the matching start
			// button. Types other than gold use the diamond one.
			destoryAwards();
			DialogRootController.instance.CloseDialog();
			switch(currentLotteryType)
			{
			case LotteryType.DiamondLottery:
				diamondLotteryStartButton.StartLottery();
				break;
			case LotteryType.GoldLottery:
				goldLotteryStartButton.StartLottery();
				break;
			default:
				diamondLotteryStartButton.StartLottery();
				break;
			}
			
		}
	}
}
