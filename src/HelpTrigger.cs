using UnityEngine;

/// <summary>
/// A guide zone of the track: while the player's bike is inside, steering is frozen.
/// </summary>
public class HelpTrigger : MonoBehaviour
{
    public static bool freezeTurn;

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.tag == "Player")
        {
            freezeTurn = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.root.tag == "Player")
        {
            freezeTurn = false;
        }
    }
}
