using UnityEngine;

/// <summary>
/// The camera's places for the countdown: CountDownPos[count - 1] for counts 3, 2 and 1.
/// </summary>
public class CameraStartPos : MonoBehaviour
{
    public static Transform[] CountDownPos;

    public Transform[] positions;

    void Awake()
    {
        CountDownPos = positions;
    }
}
