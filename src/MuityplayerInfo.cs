/// <summary>
/// One player of a multiplayer race as the matching and result screens show them.
/// </summary>
public class MuityplayerInfo
{
    public string Nickname;
    public int Level;
    public string Picture;
    public MotorType MotorType;
    public int Rank;
    public float Time;
}
