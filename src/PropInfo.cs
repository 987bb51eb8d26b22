/// <summary>
/// What a prop does: its type and value (seconds, percent, multiplier or weapon index).
/// </summary>
[System.Serializable]
public class PropInfo
{
    public PropType type;

    public float value;
}
