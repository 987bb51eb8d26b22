/*
 * Shows a red dot on the lottery button when a free draw may be ready and opens the lottery menu
 * on click. The free-draw intervals, in hours, are read from GameData.LotteryServerConfigs in
 * Awake.
 */
using System;
using UnityEngine;

namespace UI
{
	public class LotteryButton : MonoBehaviour
	{
		public static LotteryButton instance;

		public GameObject RedPoint;

		public float GoldFreeHour;

		public float DiamondFreeHour;

		private void Awake()
		{
			GoldFreeHour = GameData.LotteryServerConfigs[0];
			DiamondFreeHour = GameData.LotteryServerConfigs[1];
			instance = this;
		}

		private void OnEnable()
		{
			if (RedPoint != null)
			{
				if (showRedPoint())
				{
					RedPoint.SetActive(true);
				}
				else
				{
					RedPoint.SetActive(false);
				}
			}
		}

		private void OnClick()
		{
			GameAnalytics.EventAnaytics("Button_Click_Lottery");
			MenuRootController.instance.ShowMenu(MenuType.LOTTERY);
		}

		private bool showRedPoint()
		{
			// A last-draw time of zero or less means that draw was never used, so the dot shows.
			if (UserAllInfo.allInfo.lastGoldLotteryTime <= 0L || UserAllInfo.allInfo.lastDiamondLotteryTime <= 0L)
			{
				return true;
			}
			// Either interval elapsing lights the dot; for example, a GoldFreeHour of 24 needs
			// 86400 seconds since the last gold draw.
			if ((DateTime.Now - UIInfo.GetTime(UserAllInfo.allInfo.lastGoldLotteryTime)).TotalSeconds >= (double)(GoldFreeHour * 3600f))
			{
				return true;
			}
			if ((DateTime.Now - UIInfo.GetTime(UserAllInfo.allInfo.lastDiamondLotteryTime)).TotalSeconds >= (double)(DiamondFreeHour * 3600f))
			{
				return true;
			}
			return false;
		}
	}
}
