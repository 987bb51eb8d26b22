using UnityEngine;

/// <summary>
/// An effect that stays on its target (a coin's or a nitro can's pick-up effect on the bike).
/// </summary>
public class FollowTrans : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (target)
        {
            transform.position = target.position;
        }
    }
}
