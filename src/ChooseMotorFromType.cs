/// <summary>
/// A motor type's place in the race's bike prefabs (MotorInfoContainner.playerMotors and AiMotors, in MotorType order).
/// </summary>
public static class ChooseMotorFromType
{
    public static int Choose(MotorType type)
    {
        return (int)type;
    }
}
