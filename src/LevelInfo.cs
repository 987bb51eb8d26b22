using UnityEngine;

/// <summary>
/// The selected level's card (level info menu): its name and, while it is locked, the lock over it.
/// </summary>
public class LevelInfo : MonoBehaviour {

    public UILabel labLevelName;

    public MotorLockTag lockTag;

    void OnEnable() {
        labLevelName.text = GameData.selectedLevel.levelName;
        lockTag.gameObject.SetActive(GameData.selectedLevel.isLock);
    }

    public void ShowUnLockAnimation() {
        lockTag.ShowUnLockAnimation();
    }
}
