/*
 * Holds plain int counters with no methods. Each counter starts at 0 when an instance is made, and
 * nothing here keeps a counter in range. ActivityCenterController.ActivityRequiremntCountChange
 * takes a requirement type and a count as arguments, not an instance of this class.
 */
namespace UI
{
    /// <summary>
    /// The player's progress toward each kind of event goal, one count per ActivityRequirementType.
    /// </summary>
    public class ActivityRequirement
    {
        public int UnlockLevel;
        public int LevelStars;
        public int LevelPlayCount;
        public int TotalPlayTime;
        public int TotalGetGolds;
        public int CompetitionPlayCount;
        public int CompetitionRank;
        public int PassLevel;
        public int FinishComptition;
        public int UseMotor;
        public int FinishMissionCount;
        public int TotalUseDiamonds;
        public int OnceUseDiamonds;
        public int TotalSpendMoney;
        public int NewPlayer;
        public int FirstLogin;
        public int UnlockMotor;
        public int UnlockMotorCount;
        public int BuyMissileCount;
        public int BuyStartSprintCount;
        public int BuyReserveDoubleCount;
        public int BuyShieldCount;
        public int BuyRevivalSprintCount;
        public int BuyPerformanceCount;
        public int BuyWeaponCactusCount;
        public int BuyWeaponChainCount;
        public int BuyWeaponBatCount;
    }
}
