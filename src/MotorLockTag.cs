using UnityEngine;

/// <summary>
/// The lock shown over something not yet unlocked; ShowUnLockAnimation takes it away and tells the unlock button above
/// it (EndAnimation) that the animation is over.
/// </summary>
public class MotorLockTag : MonoBehaviour {

    public void ShowUnLockAnimation() {
        gameObject.SetActive(false);
        SendMessageUpwards("EndAnimation", SendMessageOptions.DontRequireReceiver);
    }
}
