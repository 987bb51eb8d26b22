/// <summary>
/// How an AI rider drives and attacks: near the player, behind the player and ahead of the player.
/// </summary>
[System.Serializable]
public class AIMotorAttributeAll
{
    [System.Serializable]
    public class Attribute
    {
        public float speedTorque;
        public float nitroTorque;
        public float brakeTorque;
        public float maxSteerAngle;
        public float attackNear;
        public float attackMid;
        public float attackFar;
    }

    public Attribute nearPlayerAttribute = new Attribute();
    public Attribute afterPlayerAttribute = new Attribute();
    public Attribute beforePlayerAttribute = new Attribute();
}
