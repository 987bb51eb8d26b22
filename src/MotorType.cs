/// <summary>
/// The motor models; the int is the motor table's motorType column.
/// </summary>
public enum MotorType
{
    BaoMa,
    BenTian,
    BianFuZhanChe,
    ChaoNeng,
    ChuangZhanJi,
    ChuanQi,
    DaoQi,
    DuKaBin,
    FaLaLi,
    HaLei,
    HaoJue,
    LiFan,
    LinMu,
    YAMAHA
}
