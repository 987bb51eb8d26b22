/*
 * Owns the rider model on a bike. Start finds the root MotorInput and spawns the rider. Update
 * sends end or repeat events to the FSM whenever the rider animation stops. Crash turns the rider
 * into a ragdoll thrown with the bike's velocity.
 */
using UnityEngine;

/// <summary>
/// 赛车中驾驶员动作控制
/// </summary>
public class MotorPlayerSkinController : MonoBehaviour
{
    public MotorInput input;
    public MotorPlayerSkin player;
    public GameObject playerPrefab;
    //自定义的字段
    [HideInInspector] public bool attackLeft;
    [HideInInspector] public bool hurtLeft;

    public Vector3 driverPosition;
    public Vector3 driverScale;
    public Quaternion driverRotation;
    public Transform tempPlayer;


    void Start()
    {
        input = transform.root.GetComponent<MotorInput>();
        Reborn();
    }

    void Update()
    {
        // A stopped animation ends an attack or hurt state. In TurnLeft or TurnRight, the same
        // turn event is sent again.
        if (player && !player.animation.isPlaying)
        {
            if (input.fsm.currentState() == MotorFSM.State.Attack)
            {
                input.fsm.processEvent(MotorFSM.Event.END_ATTACK, null);
            }
            else if (input.fsm.currentState() == MotorFSM.State.Hurt)
            {
                input.fsm.processEvent(MotorFSM.Event.END_HURT, null);
            }
            else
            {
                if (input.fsm.currentState() == MotorFSM.State.TurnLeft)
                {
                    input.fsm.processEvent(MotorFSM.Event.TURNLEFT, null);
                }
                if (input.fsm.currentState() == MotorFSM.State.TurnRight)
                {
                    input.fsm.processEvent(MotorFSM.Event.TURNRIGHT, null);
                }
            }
        }
    }

    public void PlayAnimation(MotorFSM.State nextState, MotorFSM.State lastState)
    {
        player.PlayAnimation(nextState, lastState, attackLeft, hurtLeft);
    }

    public void Crash()
    {
        if (player == null)
        {
            return;
        }
        // Unparenting first lets the ragdoll move independently of the bike.
        player.transform.parent = null;
        player.animation.enabled = false;
        player.EnableRagdoll(true);

        if (GameData.isInGuideScene)
        {
            if(hurtLeft)
                transform.root.rigidbody.velocity = Vector3.left * 50;
            else
                transform.root.rigidbody.velocity = Vector3.right * 50;
        }

        // The rider's root body gets five times the bike's velocity; for example, 10 units per
        // second becomes 50.
        player.root.rigidbody.velocity = transform.root.rigidbody.velocity * 5.0f;
    }

 

    public void Reborn()
    {
        if (player)
        {
            // Destroys the previous rider first. No new rider spawns once the race is finished.
            Destroy(player.gameObject);
        }

        if (GameStaticData.myRaceManager.raceState != RaceState.Finished)
        {
            Transform clone = Instantiate(playerPrefab).transform;
            clone.parent = transform;
            clone.localPosition = driverPosition;
            clone.localRotation = driverRotation;
            clone.localScale = driverScale;
            player = clone.GetComponent<MotorPlayerSkin>();

            player.SetWeapon(input.weapon);
        }
    }

}
