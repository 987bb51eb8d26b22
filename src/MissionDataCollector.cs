/// <summary>
/// Holds the static lifetime and daily counters that mission progress is read from, mirroring each
/// into UserAllInfo.allInfo.missionCount and storing it through CommonUtil under a fixed key.
/// LoadCollectorData must run before missions read these values. It restores every lifetime
/// counter, and either restores the daily ones or zeroes and stores them when RewardDate reports
/// isTodayReward. Each Collect method adds to its counter, mirrors it and stores it. Most also add
/// the same amount to the daily twin, while CollectPassLevel, CollectDailyPassLevel and
/// CollectUpdateMotor each touch one counter only.
/// </summary>
public class MissionDataCollector {

    /// <summary>
    /// Fields without the daily prefix are lifetime totals read by MissionData; fields with it are
    /// read by DailyMissions.
    /// </summary>
    public static int passLevelCount;

    public static int dailyPassLevelCount;

    /// <summary>
    /// Has no daily counterpart.
    /// </summary>
    public static int updateMotorCount;

    public static int coinGetCount;

    public static int dailyCoinGetCount;

    public static int rollerCount;

    public static int dailyRollerCount;

    public static int spiralCount;

    public static int dailySpiralCount;

    public static int knockedCount;

    public static int dailyKnockedCount;

    public static int buyPropCount;

    public static int dailyBuyPropCount;

    public static void LoadCollectorData() {

        // When this returns true, the six daily counters are set to 0 and the zeros are stored at
        // once. Otherwise the stored values are read.
        if (RewardDate.sharedInstance().isTodayReward()) {

            // Chained assignment sets the static field and its UserAllInfo mirror to the same
            // value in one statement.
            UserAllInfo.allInfo.missionCount.dailyCoinGetCount = dailyCoinGetCount = 0;
            UserAllInfo.allInfo.missionCount.dailyRollerCount = dailyRollerCount = 0;
            UserAllInfo.allInfo.missionCount.dailySpiralCount = dailySpiralCount = 0;
            UserAllInfo.allInfo.missionCount.dailyKnockedCount = dailyKnockedCount= 0;
            UserAllInfo.allInfo.missionCount.dailyBuyPropCount = dailyBuyPropCount = 0;
            UserAllInfo.allInfo.missionCount.dailyPassLevelCount = dailyPassLevelCount = 0;

            CommonUtil.SetDataInt("DailyCoinGetCount", dailyCoinGetCount, true);
            CommonUtil.SetDataInt("DailyRollerCount", dailyRollerCount, true);
            CommonUtil.SetDataInt("DailySpiralCount", dailySpiralCount, true);
            CommonUtil.SetDataInt("DailyKnockedCount", dailyKnockedCount, true);
            CommonUtil.SetDataInt("DailyBuyPropCount", dailyBuyPropCount, true);
            CommonUtil.SetDataInt("DailyPassLevelCount", dailyPassLevelCount, true);

        } else {

            // A missing key reads as the default 0.
            UserAllInfo.allInfo.missionCount.dailyCoinGetCount = dailyCoinGetCount = CommonUtil.GetDataInt("DailyCoinGetCount", 0);
            UserAllInfo.allInfo.missionCount.dailyRollerCount = dailyRollerCount = CommonUtil.GetDataInt("DailyRollerCount", 0);
            UserAllInfo.allInfo.missionCount.dailySpiralCount = dailySpiralCount = CommonUtil.GetDataInt("DailySpiralCount", 0);
            UserAllInfo.allInfo.missionCount.dailyKnockedCount = dailyKnockedCount = CommonUtil.GetDataInt("DailyKnockedCount", 0);
            UserAllInfo.allInfo.missionCount.dailyBuyPropCount = dailyBuyPropCount = CommonUtil.GetDataInt("DailyBuyPropCount", 0);
            UserAllInfo.allInfo.missionCount.dailyPassLevelCount = dailyPassLevelCount = CommonUtil.GetDataInt("DailyPassLevelCount", 0);

        }
        
        // Lifetime counters are restored on every load, whichever daily branch ran.
        UserAllInfo.allInfo.missionCount.passLevelCount =
            passLevelCount = CommonUtil.GetDataInt("PassLevelCount", 0);
        UserAllInfo.allInfo.missionCount.updateMotorCount =
            updateMotorCount = CommonUtil.GetDataInt("UpdateMotorCount", 0);
        UserAllInfo.allInfo.missionCount.coinGetCount =
            coinGetCount = CommonUtil.GetDataInt("CoinGetCount", 0);
        UserAllInfo.allInfo.missionCount.rollerCount =
            rollerCount = CommonUtil.GetDataInt("RollerCount", 0);
        UserAllInfo.allInfo.missionCount.spiralCount =
            spiralCount = CommonUtil.GetDataInt("SpiralCount", 0);
        UserAllInfo.allInfo.missionCount.knockedCount =
            knockedCount = CommonUtil.GetDataInt("KnockedCount", 0);
        UserAllInfo.allInfo.missionCount.buyPropCount =
            buyPropCount = CommonUtil.GetDataInt("BuyPropCount", 0);
        
    }

    /// <summary>
    /// Adds count to the lifetime pass total only; the daily total goes through
    /// CollectDailyPassLevel, so callers counting both must call both.
    /// </summary>
    public static void CollectPassLevel(int count) {

        passLevelCount += count;
        UserAllInfo.allInfo.missionCount.passLevelCount = passLevelCount;
        CommonUtil.SetDataInt("PassLevelCount", passLevelCount, true);
    }

    public static void CollectDailyPassLevel(int count) {

        dailyPassLevelCount += count;
        UserAllInfo.allInfo.missionCount.dailyPassLevelCount = dailyPassLevelCount;
        CommonUtil.SetDataInt("DailyPassLevelCount", dailyPassLevelCount, true);
    }

    public static void CollectUpdateMotor(int count) {

        updateMotorCount += count;
        UserAllInfo.allInfo.missionCount.updateMotorCount = updateMotorCount;
        CommonUtil.SetDataInt("UpdateMotorCount", updateMotorCount, true);
    }

    /// <summary>
    /// Coin collection counts toward both the lifetime and the daily total; for example, lifetime
    /// 100 and daily 30 with a count of 25 become 125 and 55, each stored under its own key.
    /// </summary>
    public static void CollectCoinGet(int count) {

        coinGetCount += count;
        UserAllInfo.allInfo.missionCount.coinGetCount = coinGetCount;
        CommonUtil.SetDataInt("CoinGetCount", coinGetCount, true);

        dailyCoinGetCount += count;
        UserAllInfo.allInfo.missionCount.dailyCoinGetCount = dailyCoinGetCount;
        CommonUtil.SetDataInt("DailyCoinGetCount", dailyCoinGetCount, true);
    }

    public static void CollectRoller(int count) {

        rollerCount += count;
        UserAllInfo.allInfo.missionCount.rollerCount = rollerCount;
        CommonUtil.SetDataInt("RollerCount", rollerCount, true);

        dailyRollerCount += count;
        UserAllInfo.allInfo.missionCount.dailyRollerCount = dailyRollerCount;
        CommonUtil.SetDataInt("DailyRollerCount", dailyRollerCount, true);
    }

    public static void CollectSpiral(int count) {

        spiralCount += count;
        UserAllInfo.allInfo.missionCount.spiralCount = spiralCount;
        CommonUtil.SetDataInt("SpiralCount", spiralCount, true);

        dailySpiralCount += count;
        UserAllInfo.allInfo.missionCount.dailySpiralCount = dailySpiralCount;
        CommonUtil.SetDataInt("DailySpiralCount", dailySpiralCount, true);
    }

    public static void CollectKnocked(int count) {

        knockedCount += count;
        UserAllInfo.allInfo.missionCount.knockedCount = knockedCount;
        CommonUtil.SetDataInt("KnockedCount", knockedCount, true);

        dailyKnockedCount += count;
        UserAllInfo.allInfo.missionCount.dailyKnockedCount = dailyKnockedCount;
        CommonUtil.SetDataInt("DailyKnockedCount", dailyKnockedCount, true);
    }

    /// <summary>
    /// Defaults to one purchase per call and, like the other paired collectors, bumps the lifetime
    /// and daily totals together.
    /// </summary>
    public static void CollectBuyProp(int count = 1) {

        buyPropCount += count;
        UserAllInfo.allInfo.missionCount.buyPropCount = buyPropCount;
        CommonUtil.SetDataInt("BuyPropCount", buyPropCount, true);

        dailyBuyPropCount += count;
        UserAllInfo.allInfo.missionCount.dailyBuyPropCount = dailyBuyPropCount;
        CommonUtil.SetDataInt("DailyBuyPropCount", dailyBuyPropCount, true);
    }
}
