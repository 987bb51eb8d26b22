/*
 * Forces nitro on a bike that enters this trigger and schedules StopForceShift on its input one
 * second after the bike leaves. Re-entering cancels a pending stop, so the boost keeps running.
 */
using UnityEngine;

public class AccelerateTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {


        MotorControl mc = (other.gameObject.transform.root.gameObject).GetComponent<MotorControl>();
        if (mc && !mc.input.isCrash)
        {
            if (mc.input.IsInvoking("StopForceShift"))
            {
                mc.input.CancelInvoke("StopForceShift");
            }
            mc.input.forceNitro = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        MotorControl mc = (other.gameObject.transform.root.gameObject).GetComponent<MotorControl>();
        if (mc)
        {
            mc.input.Invoke("StopForceShift", 1);
        }
    }
}
