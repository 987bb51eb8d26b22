/*
 * Adds nitroVolume to the entering bike's nitro power and sends the pickup particle after the
 * bike. It hides the can and turns its trigger off for one second, until Reborn restores both.
 */
using UnityEngine;

public class NitroCan : MonoBehaviour {

    public GameObject nitroCan;
    public FollowTrans particle;

    public float nitroVolume=50;

    void OnTriggerEnter(Collider other)
    {
        MotorControl mc = (other.gameObject.transform.root.gameObject).GetComponent<MotorControl>();
        if (mc)
        {
            mc.NitroPower += nitroVolume;
            particle.gameObject.SetActive(true);
            particle.target = mc.transform;
            nitroCan.SetActive(false);
            Invoke("Reborn", 1);
            collider.enabled = false;
        }
    }

    void Reborn()
    {
        nitroCan.SetActive(true);
        collider.enabled = true;
    }

}
