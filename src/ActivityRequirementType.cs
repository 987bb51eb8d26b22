/// <summary>
/// An activity's requirements; their counters are saved by name. The values are the goal ids "0".."26" of
/// UIInfo.GetActivityRequirementById.
/// </summary>
public enum ActivityRequirementType
{
    UnlockLevel,
    LevelStars,
    LevelPlayCount,
    TotalPlayTime,
    TotalGetGolds,
    CompetitionPlayCount,
    CompetitionRank,
    PassLevel,
    FinishComptition,
    UseMotor,
    FinishMissionCount,
    TotalUseDiamonds,
    OnceUseDiamonds,
    TotalSpendMoney,
    NewPlayer,
    FirstLogin,
    UnlockMotor,
    UnlockMotorCount,
    BuyMissileCount,
    BuyStartSprintCount,
    BuyReserveDoubleCount,
    BuyShieldCount,
    BuyRevivalSprintCount,
    BuyPerformanceCount,
    BuyWeaponCactusCount,
    BuyWeaponChainCount,
    BuyWeaponBatCount
}
