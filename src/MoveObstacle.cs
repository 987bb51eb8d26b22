/*
 * Pushes the object along its local z by speed each frame while a ray from rayPos hits something
 * more than one unit ahead. It also draws that ray in the editor when the object is selected.
 */
using UnityEngine;

public class MoveObstacle : MonoBehaviour {

    public float speed = 1e-3f;

    bool move;
    Ray ray;

    public Transform rayPos;

    void Start()
    {
        // A speed of zero disables both movement and the raycast.
        if (speed == 0)
            move = false;
        else
            move = true;
        ray = new Ray();
        if (rayPos == null)
            rayPos = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            ray.origin = rayPos.position;
            ray.direction = rayPos.forward;
            RaycastHit hit;
            // Movement stops when nothing is ahead or the hit is within 1 unit. The step is per
            // frame, not per second.
            if (Physics.Raycast(ray, out hit)&&hit.distance>1)
            {
                transform.Translate(0, 0, speed);
            }
        }


    }

    void OnDrawGizmosSelected()
    {
        if (rayPos == null)
            rayPos = transform;
        ray = new Ray();
        ray.origin = rayPos.position;
        ray.direction = rayPos.forward;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            Gizmos.color = Color.green;
            Gizmos.DrawLine(rayPos.position, hit.point);
        }
        else
        {
            Gizmos.color = Color.red;
            Gizmos.DrawRay(ray);
        }
    }
}
