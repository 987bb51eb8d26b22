using UnityEngine;

/// <summary>
/// Moves a bike from its rider's input along the track (+z): speed (km/h) eases toward
/// the engine's target speed, more with nitro (nitroTargetSpeed percent, burning NitroPower) or a boost, less when
/// hurt or crashed; the brake takes speed off; steering moves it sideways. A roll in a roll zone lasts a second and
/// counts as a stunt.
/// </summary>
public class MotorControl : MonoBehaviour
{
    public MotorInput input;
    public float speed;
    public float normalTargetSpeed = 100;
    public float nitroTargetSpeed = 20;
    public float brakeTorque = 500;
    public float maxSteerAngle = 40;
    public float NitroPower;
    public float nitroPowerMax = 100;
    public float nitroBurn = 20;
    public bool groundHit = true;
    public bool roll;
    public RollAxis rollAxis;

    float rollTime;

    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        NitroPower = Mathf.Clamp(NitroPower, 0, nitroPowerMax);
        float target = input.Vertical > 0 ? normalTargetSpeed : 0;
        if (input.forceNitro || (input.Nitro && NitroPower > 0))
        {
            target *= 1 + nitroTargetSpeed / 100f;
            if (!input.forceNitro)
            {
                NitroPower = Mathf.Max(0, NitroPower - nitroBurn * dt);
            }
        }
        if (input.isCrash || input.fsm.currentState() == MotorFSM.State.Hurt)
        {
            target *= 0.5f;
        }
        if (input.Brake)
        {
            speed = Mathf.Max(0, speed - brakeTorque * 0.1f * dt);
        }
        else
        {
            speed = Mathf.Lerp(speed, target, Mathf.Min(1, dt));
        }
        transform.position += new Vector3(input.Horizontal * maxSteerAngle * 0.1f * dt, 0, speed / 3.6f * dt);
        rigidbody.velocity = new Vector3(0, 0, speed / 3.6f);
        if (roll)
        {
            rollTime += dt;
            if (rollTime >= 1)
            {
                roll = false;
                rollTime = 0;
                if (input.isPlayer)
                {
                    if (rollAxis == RollAxis.Forward)
                        GameData.selectedLevel.RollerCount++;
                    else
                        GameData.selectedLevel.SpiralCount++;
                }
            }
        }
    }
}
