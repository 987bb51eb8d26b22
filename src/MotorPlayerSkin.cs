using UnityEngine;

/// <summary>
/// The rider on a bike (the rider prefab): plays its animation for a state, goes limp (ragdoll) in a crash, and
/// holds the weapon it rides with.
/// </summary>
public class MotorPlayerSkin : MonoBehaviour
{
    public Transform root;
    public WeaponType weapon;
    public bool isRagdoll;

    public void PlayAnimation(MotorFSM.State nextState, MotorFSM.State lastState, bool attackLeft, bool hurtLeft)
    {
        string side = nextState == MotorFSM.State.Attack ? (attackLeft ? "Left" : "Right") : nextState == MotorFSM.State.Hurt ? (hurtLeft ? "Left" : "Right") : string.Empty;
        animation.Play(nextState + side);
    }

    public void EnableRagdoll(bool enable)
    {
        isRagdoll = enable;
    }

    public void SetWeapon(WeaponType weapon)
    {
        this.weapon = weapon;
    }
}
