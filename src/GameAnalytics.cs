/*
 * Passes game events on to the Umeng GA API. Purchases, uses and bonuses are keyed as the item
 * name, an underscore and the currency's enum name (for example "Shield_Gold"). Coin bonuses are
 * keyed by the currency name alone, with a price of 0. A level's key is "Level_" plus its season
 * and level numbers.
 */
using Umeng;

/// <summary>
/// The game's analytics events, handed on to the Umeng SDK.
/// </summary>
public static class GameAnalytics
{
    public static void EventAnaytics(string eventId)
    {
        GA.Event(eventId);
    }

    public static void BuyPropAnaytics(string item, CostType type, int price)
    {
        GA.Buy(item + "_" + type, 1, price);
    }

    public static void UsePropAnaytics(string item, CostType type, int price)
    {
        GA.Use(item + "_" + type, 1, price);
    }

    public static void CoinBonusAnaytics(int count, CostType type, GA.BonusSource source)
    {
        GA.Bonus(type.ToString(), count, 0, source);
    }

    public static void PropBonusAnaytics(string item, int count, CostType type, int price, GA.BonusSource source)
    {
        GA.Bonus(item + "_" + type, count, price, source);
    }

    public static void LevelAnalytics(int seasonIndex, int levelIndex, bool isFinish, bool isFail)
    {
        string level = "Level_" + seasonIndex + "_" + levelIndex;
        // A failure is reported even when isFinish is also true; only when both flags are false is
        // it a start. For example, (1, 2, false, false) starts "Level_1_2".
        if (isFail) GA.FailLevel(level);
        else if (isFinish) GA.FinishLevel(level);
        else GA.StartLevel(level);
    }
}
