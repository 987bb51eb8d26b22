/// <summary>
/// The two lottery kinds, gold and diamond.
/// </summary>
public enum LotteryType
{
    GoldLottery,
    DiamondLottery
}
