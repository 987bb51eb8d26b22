using UnityEngine;

/// <summary>
/// A level's card on the level screen: its name and the lock over it.
/// </summary>
public class LevelInfo : MonoBehaviour {

    public UILabel labLevelName;

    public MotorLockTag lockTag;

    public void ShowUnLockAnimation() {
        lockTag.ShowUnLockAnimation();
    }
}
