/*
 * Turns the local player's race state, steering mode and nitro and brake flags into the base
 * class's Horizontal, Vertical, Nitro and Brake inputs each frame. Start registers the bike in
 * GameStaticData and applies the selected prop's nitro, shield and reserve options. While racing,
 * CheckShowReset raises GameData.selectedLevel.isResetGame when the bike is stuck or going the
 * wrong way, and CheckReset resets the bike once that flag has held for two seconds.
 */
using UnityEngine;

/// <summary>
/// 自己控制的赛车状态和行为
/// </summary>
public class MotorInputPlayer : MotorInput
{
    /// <summary>
    /// Steering gain, recomputed each frame from the control mode plus GameData.sensitivityValue.
    /// </summary>
    private float accelerationSensive = 0f;
    private float resetTimer = 0f;
    private float forceResetTimer = 0f;
    private float forceResetTime = 2;

    public GameObject missile;
    public Transform[] missileStartPoint = null;
    public AnimationCurve steerCurve;

    [System.NonSerialized]
    public bool useSpeedMotor = false;



    void Start()
    {
        base.Start();

        isPlayer = true;
        GameStaticData.player = gameObject;
        GameStaticData.playerControl = control;
        GameStaticData.playerDetail = rr.RacerDetail;
        GameStaticData.inputPlayer = this;
        control.NitroPower = GameData.selectedProp.nitrogenValue;


        isShield = GameData.selectedProp.isShield;
        isReserve = GameData.selectedProp.isReserve;

        // The reserve prop doubles the nitro ceiling; for example, 100 becomes 200.
        if (isReserve)
            control.nitroPowerMax *= 2;

        if (isShield)
        {
            shieldEffect.SetActive(true);
        }
    }


    void OnEnable()
    {
        base.OnEnable();
    }

    void FixedUpdate()
    {
        base.FixedUpdate();

        if (GameData.selectedProp.isAutoNitrogen)
        {
            // Auto nitrogen adds 0.1 per physics step, which is about 5 per second with the
            // default 0.02 s step.
            control.NitroPower += 0.1f;
        }
    }

    void Update()
    {
        base.Update();
        if(magnetEffect != null)
        {
            if (GameStaticData.magnet)
            {
                magnetEffect.SetActive(true);
            }
            else
            {
                magnetEffect.SetActive(false);
            }
        }

        // Finished brakes with no throttle or steering, and Ready holds every input neutral during
        // the countdown.
        if (GameStaticData.myRaceManager.raceState == RaceState.Finished)
        {
            Brake = true;
            Horizontal = 0;
            Vertical = 0;
            Nitro = false;
        }
        else if (GameStaticData.myRaceManager.raceState == RaceState.Ready)
        {
            Horizontal = 0;
            Vertical = 0;
            Nitro = false;
            Brake = false;
        }
        else
        {
            CheckShowReset();
            CheckReset();

            if (GameData.isAutoAttack)
            {
                CheckAttack();
            }

            //方向控制
            if (HelpTrigger.freezeTurn)
            {
                Horizontal = 0;
            }
            else if (GameData.isButtonMode)
            {
                accelerationSensive = 0.5f + GameData.sensitivityValue;
                float tempHorizonValue = 0.0f;
                // rotate 
                tempHorizonValue += GameData.isTurnLeft ? -1 : 0;
                tempHorizonValue += GameData.isTurnRight ? 1 : 0;

                Horizontal = steerCurve.Evaluate(tempHorizonValue) * accelerationSensive;
            }
            else
            {
                accelerationSensive = 3 + GameData.sensitivityValue;

                // Tilt mode uses the device's sideways acceleration, with a larger gain of 3 plus
                // sensitivity.
                Horizontal = steerCurve.Evaluate(Input.acceleration.x) * accelerationSensive;
            }

            // useSpeedMotor is dropped when nitro power is 1 or less or the brake is held, and
            // Nitro then copies it.
            if (control.NitroPower <= 1)
            {
                useSpeedMotor = false;
            }
            else
            {
                if (Brake)
                    useSpeedMotor = false;
            }
            //前进氮气和减速按钮
            Nitro = useSpeedMotor;
            if (Nitro)
            {
                // The sprint effect stays on while the start sprint runs, even without nitro.
                startSprintEffect.SetActive(true);
            }
            else
            {
                if (!isStartSprint)
                {
                    startSprintEffect.SetActive(false);
                }
            }
            if (Brake)
            {
                Vertical = -1;
            }
            else
            {
                Vertical = 1;
            }
        }
    }

    void CheckReset()
    {
        if (GameData.selectedLevel.isResetGame)
        {
            forceResetTimer += Time.deltaTime;
            if (forceResetTimer > forceResetTime)
            {
                Reset(false);
                forceResetTimer = 0;
            }
        }
        else
        {
            forceResetTimer = 0;
        }
    }

    void CheckShowReset()
    {
        // The checks run in priority order. Being airborne, already resetting or crashed clears
        // the flag, and a wrong way sets it at once. Otherwise the flag is set after more than a
        // second below 2 units per second.
        if (!control.groundHit)
        {
            GameData.selectedLevel.isResetGame = false;
            return;
        }

        if (isResetState)
        {
            GameData.selectedLevel.isResetGame = false;
            return;
        }

        if (isCrash)
        {
            GameData.selectedLevel.isResetGame = false;
            return;
        }

        if (isWrongWay)
        {
            GameData.selectedLevel.isResetGame = true;
            return;
        }

        if (rigidbody.velocity.magnitude < 2)
        {
            resetTimer += Time.deltaTime;
            if (resetTimer > 1.0f)
            {
                GameData.selectedLevel.isResetGame = true;
            }
        }
        else
        {
            GameData.selectedLevel.isResetGame = false;
            resetTimer = 0.0f;
        }
    }

    public void ShootMissile()
    {
        GameObject missileObj = (GameObject)Instantiate(missile, missileStartPoint[0].position, missileStartPoint[0].rotation);
        missileObj.GetComponent<MissleParent>().SetWayPoints(waypoints, currentWaypoint);
    }

    public void CheckAttack()
    {
        // The mask 1 << 13 returns only colliders on layer 13. The bike's own colliders are
        // skipped by comparing rigidbodies, and one other hit is enough to attack.
        Collider[] colliders = Physics.OverlapSphere(transform.position, 3, 1 << 13);

        foreach (Collider collider in colliders)
        {
            if (collider.attachedRigidbody != rigidbody)
            {
                fsm.processEvent(MotorFSM.Event.ATTACK, null);
                break;
            }
        }
    }
}
