/*
 * Starts an air roll around this trigger's axis when the player's bike enters it airborne at a
 * speed above 60, unless the bike is already rolling or crashed.
 */
using UnityEngine;

public class AIrRollTrigger : MonoBehaviour {

    public RollAxis axis;
	// Use this for initialization
	void Start () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        MotorControl mc = other.transform.root.GetComponent<MotorControl>();
        if (mc != null && mc.input.isPlayer == true)
        {
            if (mc.roll || mc.input.isCrash)
                return;

            Ray ray = new Ray(mc.transform.position, Vector3.down);
            RaycastHit hit;
            // Ground found within 2 units below means the bike is not airborne, so no roll starts.
            if (Physics.Raycast(ray, out hit, 2.0f))
                return;

            if (mc != null && mc.speed > 60)
            {
                mc.roll = true;
                mc.rollAxis = axis;
            }
        }
    }

}
