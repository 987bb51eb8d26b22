/// <summary>
/// An activity's requirements; their counters are saved by name.
/// </summary>
public enum ActivityRequirementType
{
    NewPlayer,
    FirstLogin,
    UnlockLevel,
    LevelStars,
    LevelPlayCount,
    PassLevel,
    TotalPlayTime,
    TotalGetGolds,
    CompetitionRank,
    FinishComptition,
    UseMotor,
    UnlockMotor,
    UnlockMotorCount,
    FinishMissionCount,
    TotalUseDiamonds,
    OnceUseDiamonds,
    TotalSpendMoney,
    BuyMissileCount,
    BuyStartSprintCount,
    BuyReserveDoubleCount,
    BuyShieldCount,
    BuyRevivalSprintCount,
    BuyPerformanceCount,
    BuyWeaponBatCount,
    BuyWeaponChainCount,
    BuyWeaponCactusCount
}
