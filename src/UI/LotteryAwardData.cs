namespace UI
{
	/// <summary>
	/// For Motor awards, count holds the motor id, not a quantity.
	/// </summary>
	public class LotteryAwardData
	{
		/// <summary>
		/// 奖品类型
		/// </summary>
		public LotteryAwardType awardType;
		
		/// <summary>
		/// 数量
		/// </summary>
		public int count;
		
		public LotteryAwardData(LotteryAwardType type, int count)
		{
			awardType = type;
			this.count = count;
		}
	}
}
