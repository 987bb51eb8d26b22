/*
 * Runs a lottery from a button. Start builds top-level weights from lotteryDatas, setting Motor
 * entries to 0 once MotorShowController reports every motor bought, and shows the cost.
 * StartLottery checks the network, clears the controller's award list and charges lotteryCostInfo.
 * The charge callback calls CostSuccess, which sets the award screen's lottery type and makes
 * lotteryCount draws. Each draw picks an entry and then a detail index, and the collected awards
 * go to CalculatAward.
 */
using UnityEngine;

public class LotteryStartButton : MonoBehaviour
{
    /// <summary>
    /// Refreshed on each Motor draw; while it is true, Motor picks are rejected.
    /// </summary>
    private bool allMotorProbabilitiesZero = true;
    public UI.LotteryController lotteryController;
    public CostInfo lotteryCostInfo;
    public int lotteryCount;
    public LotteryData[] lotteryDatas;

    private int[] Probabilities;
    private int[] LevelProbabilities;
    private int[] MotorProbabilities;

    public UILabel costLabel;

    void Start()
    {
        InitProbabilities();
        ShowLotteryInfo();
    }

    void InitProbabilities()
    {
        Probabilities = new int[lotteryDatas.Length];
        for (int i = 0; i < Probabilities.Length; i++)
        {
            Probabilities[i] = lotteryDatas[i].probabilities;
            if (lotteryDatas[i].type == LotteryAwardType.Motor && MotorShowController.instance.isAllBought())
            {
                Probabilities[i] = 0;
            }
        }
    }

    /// <summary>
    /// Motor weights line up by index with GameData.motorDatas: entry i is 0 when motor i is
    /// neither locked nor hired, and otherwise takes its configured weight.
    /// </summary>
    private int[] InitLevelAndMotorProbabilities(int lotteryIndex)
    {
        if (lotteryDatas[lotteryIndex].type == LotteryAwardType.Motor)
        {
            MotorProbabilities = new int[lotteryDatas[lotteryIndex].motorLotteryData.Length];
            for (int i = 0; i < MotorProbabilities.Length; i++)
            {
                if (GameData.motorDatas[i].isLock == false && GameData.motorDatas[i].isHired == false)
                {
                    MotorProbabilities[i] = 0;
                }
                else
                {
                    MotorProbabilities[i] = lotteryDatas[lotteryIndex].motorLotteryData[i].probabilities;
                }
            }
            // Each pass resets the flag, and a nonzero weight clears it and stops the loop, so it
            // ends true only when every weight is 0.
            for (int i = 0; i < MotorProbabilities.Length; i++)
            {
                allMotorProbabilitiesZero = true;
                if (MotorProbabilities[i] != 0)
                {
                    allMotorProbabilitiesZero = false;
                    break;
                }
            }
            // When the second-to-last weight is nonzero the last is set to 0, so {5, 3, 2} becomes
            // {5, 3, 0}; this needs at least two entries.
            if (MotorProbabilities[MotorProbabilities.Length - 2] != 0)
            {
                MotorProbabilities[MotorProbabilities.Length - 1] = 0;
            }
            return MotorProbabilities;
        }
        else
        {
            LevelProbabilities = new int[lotteryDatas[lotteryIndex].lotteryLevelData.Length];
            for (int i = 0; i < LevelProbabilities.Length; i++)
            {
                LevelProbabilities[i] = lotteryDatas[lotteryIndex].lotteryLevelData[i].probabilities;
            }
            return LevelProbabilities;
        }
    }

    void ShowLotteryInfo()
    {
        if (lotteryCostInfo.value == 0)
        {
            costLabel.text = "免费";
        }
        else
        {
            lotteryCostInfo.UpdateLabel(costLabel);
        }
    }

    public void StartLottery()
    {
        if (Interface.isNetworkConnected() == false)
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
		GameAnalytics.EventAnaytics("Button_Click_"+this.lotteryCostInfo.type.ToString()+"_"+this.lotteryCostInfo.value+"_StartLottery");
		// Cleared before charging so the draws in the callback start from an empty list.
		lotteryController.lotteryAwardDatas.Clear();
		lotteryCostInfo.Cost(this.gameObject, (onDone) =>
        {
            CostSuccess();
        });
    }

	public void CostSuccess ()
	{
		SoundManager.instance.PlayBuySuccess ();
		if (lotteryCostInfo.type == CostType.Diamond) {
			UI.LotteryAwardShowController.currentLotteryType = LotteryType.DiamondLottery;
		} else if (lotteryCostInfo.type == CostType.Gold) {
			UI.LotteryAwardShowController.currentLotteryType = LotteryType.GoldLottery;
		}
		LotteryAward ();
	}

    private void LotteryAward()
    {
        bool isMotor = false;
        // At most one Motor award is added per run, tracked by isMotor.
        for (int i = 0; i < lotteryCount; i++)
        {
            int lotteryIndex = CommonUtil.ChooseProbabilities(Probabilities);
            int detailLottery = CommonUtil.ChooseProbabilities(InitLevelAndMotorProbabilities(lotteryIndex));
            if (lotteryDatas[lotteryIndex].type == LotteryAwardType.Motor)
            {
                if (!isMotor && !allMotorProbabilitiesZero)
                {
                    lotteryController.lotteryAwardDatas.Add(new UI.LotteryAwardData(LotteryAwardType.Motor, detailLottery));
                    isMotor = true;
                }
                else
                {
                    // A rejected Motor pick steps the counter back, so the draw repeats and the
                    // list still ends with lotteryCount awards.
                    i--;
                    continue;
                }
            }
            else
            {
                // Non-Motor awards carry the chosen level entry's lotteryLevelCount, while Motor
                // awards carry the detail index itself.
                lotteryController.lotteryAwardDatas.Add(new UI.LotteryAwardData(lotteryDatas[lotteryIndex].type, lotteryDatas[lotteryIndex].lotteryLevelData[detailLottery].lotteryLevelCount));
            }
        }
        lotteryController.CalculatAward(lotteryCostInfo);
    }
}
