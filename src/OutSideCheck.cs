/*
 * Resets any bike that collides with this object unless it is crashed, and reports a wrong way
 * when that bike is the player's.
 */
using UnityEngine;

public class OutSideCheck : MonoBehaviour
{
    void OnCollisionEnter(Collision other)
    {
        MotorInput mi = other.transform.root.gameObject.GetComponent<MotorInput>();
        if (mi && !mi.isCrash)
        {

            mi.Reset(false);
            if (mi.isPlayer)
            {
                PlayExeMessage.instance.ErrorWay();
            }
        }
    }
}
