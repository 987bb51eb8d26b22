using System.Linq;
using UnityEngine;

/// <summary>
/// A rider's input to its bike (MotorControl) and its state in the race. An AI rider rides ahead once the race has
/// started; the player's rider is MotorInputPlayer. Attacks hit the nearest rider within reach; a shield takes one
/// hit; a reset puts the bike back on the track.
/// </summary>
public class MotorInput : MonoBehaviour
{
    public int index;
    public WeaponType weapon;
    public bool isPlayer;

    [System.NonSerialized] public float Horizontal;
    [System.NonSerialized] public float Vertical;
    [System.NonSerialized] public bool Nitro;
    [System.NonSerialized] public bool Brake;
    [System.NonSerialized] public bool forceNitro;

    public bool isCrash;
    public bool isWrongWay;
    public bool isResetState;
    public bool isShield;
    public bool isReserve;
    public bool isStartSprint;

    public GameObject shieldEffect;
    public GameObject magnetEffect;
    public GameObject startSprintEffect;

    public Transform[] waypoints;
    public int currentWaypoint;

    /// <summary>Metres within which an attack hits.</summary>
    public float attackReach = 4;

    [HideInInspector] public MotorControl control;
    [HideInInspector] public DerbyAPISpace.RacerRecord rr;
    public MotorFSM fsm;

    protected void Start()
    {
        control = GetComponent<MotorControl>();
        control.input = this;
        rr = GetComponent<DerbyAPISpace.RacerRecord>();
        fsm = new MotorFSM(this);
    }

    protected void OnEnable()
    {
        isCrash = false;
    }

    protected void FixedUpdate()
    {
    }

    protected void Update()
    {
        if (!isPlayer)
        {
            Vertical = GameStaticData.myRaceManager.raceState == RaceState.Started ? 1 : 0;
        }
        if (fsm.currentState() == MotorFSM.State.Run && Horizontal < 0)
        {
            fsm.processEvent(MotorFSM.Event.TURNLEFT, null);
        }
        else if (fsm.currentState() == MotorFSM.State.Run && Horizontal > 0)
        {
            fsm.processEvent(MotorFSM.Event.TURNRIGHT, null);
        }
    }

    /// <summary>
    /// Puts the bike back in the middle of the track, upright, with its rider back on the seat after a crash; keepSpeed
    /// keeps its speed. The player gets the revival sprint if one was taken into the race.
    /// </summary>
    public void Reset(bool keepSpeed)
    {
        transform.position = new Vector3(0, 0, transform.position.z);
        isCrash = false;
        isWrongWay = false;
        isResetState = true;
        Invoke("EndResetState", 1);
        if (!keepSpeed)
        {
            control.speed = 0;
        }
        MotorPlayerSkinController skin = GetComponentInChildren<MotorPlayerSkinController>();
        if (skin != null && (skin.player == null || skin.player.transform.parent == null))
        {
            skin.Reborn();
        }
        if (isPlayer)
        {
            GameData.selectedLevel.isResetGame = false;
            if (GameData.selectedProp.isRevivalSprint)
            {
                forceNitro = true;
                Invoke("StopForceShift", GameData.selectedProp.revivalSprintTime);
            }
        }
    }

    void EndResetState()
    {
        isResetState = false;
    }

    /// <summary>
    /// The start sprint taken into the race: a boost for its time from the start.
    /// </summary>
    public void EnableStartSprint()
    {
        if (!isPlayer || !GameData.selectedProp.isStartSprint)
        {
            return;
        }
        isStartSprint = true;
        forceNitro = true;
        startSprintEffect.SetActive(true);
        Invoke("StopStartSprint", GameData.selectedProp.startSprintTime);
    }

    void StopStartSprint()
    {
        isStartSprint = false;
        forceNitro = false;
    }

    void StopForceShift()
    {
        forceNitro = false;
    }

    /// <summary>
    /// Hits the nearest other rider within reach; the player's hits count as knock-downs.
    /// </summary>
    public void Attack()
    {
        MotorInput target = GameStaticData.raceManager.Racers
            .Where(r => r && r.gameObject != gameObject)
            .Select(r => r.GetComponent<MotorInput>())
            .Where(r => Vector3.Distance(r.transform.position, transform.position) <= attackReach)
            .OrderBy(r => Vector3.Distance(r.transform.position, transform.position))
            .FirstOrDefault();
        if (target == null)
        {
            return;
        }
        target.Hurt();
        if (isPlayer)
        {
            GameData.selectedLevel.KnockedCount++;
        }
    }

    /// <summary>
    /// A hit: the shield takes it if there is one; otherwise the rider is hurt and slows down.
    /// </summary>
    public void Hurt()
    {
        if (isShield)
        {
            isShield = false;
            shieldEffect.SetActive(false);
            return;
        }
        fsm.processEvent(MotorFSM.Event.HURT, null);
        control.speed *= 0.5f;
        if (isPlayer)
        {
            GameData.selectedLevel.DamageCount++;
        }
    }
}
