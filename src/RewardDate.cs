/// <summary>
/// The weekly sign-in calendar: one reward a day, counted within the current week of the server's date (Interface.GetTime
/// at the start: loginYear, loginWeekOfYear, loginDayOfWeek).
/// The last claimed day is kept in UserAllInfo (getrwdyear, getrwdweek, getrwdday) with the week's count (loginCount).
/// </summary>
public class RewardDate
{
    static RewardDate instance;

    public static bool hasGetReward;

    int rewardCount;
    DailyRewardType rewardType;

    public static RewardDate sharedInstance()
    {
        if (instance == null)
        {
            instance = new RewardDate();
        }
        return instance;
    }

    public int getCurrentWeek()
    {
        return UserAllInfo.allInfo.loginWeekOfYear;
    }

    static int Today()
    {
        return UserAllInfo.allInfo.loginDayOfWeek;
    }

    bool IsThisWeek()
    {
        return UserAllInfo.allInfo.getrwdyear == UserAllInfo.allInfo.loginYear && UserAllInfo.allInfo.getrwdweek == getCurrentWeek();
    }

    /// <summary>
    /// Days claimed this week.
    /// </summary>
    public int getLoginCount()
    {
        return IsThisWeek() ? UserAllInfo.allInfo.loginCount : 0;
    }

    /// <summary>
    /// True while today's reward is not yet claimed; never without the server's date (loginYear 0).
    /// </summary>
    public bool isTodayReward()
    {
        return UserAllInfo.allInfo.loginYear != 0 && (!IsThisWeek() || UserAllInfo.allInfo.getrwdday != Today());
    }

    /// <summary>
    /// Remembers the reward of the day that can be claimed now.
    /// </summary>
    public void SetRewardCount(int count, DailyRewardType type)
    {
        rewardCount = count;
        rewardType = type;
    }

    /// <summary>
    /// Grants today's reward and counts the day.
    /// </summary>
    public void receivedTodayReward()
    {
        if (!isTodayReward())
        {
            return;
        }
        if (rewardType == DailyRewardType.Gold)
        {
            Interface.GoldChange(GameData.goldCount + rewardCount);
        }
        else
        {
            Interface.DiamondChange(GameData.diamondCount + rewardCount);
        }
        Interface.LoginCountChange(getLoginCount() + 1, UserAllInfo.allInfo.loginYear, getCurrentWeek(), Today());
    }
}
