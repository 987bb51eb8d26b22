using UnityEngine;

/// <summary>
/// One start of the track (forward or reverse): its race manager. The chosen one is shown by RacePrepare and becomes
/// RaceObjects.ins; it sets the arrows on the walls to its direction.
/// </summary>
public class RaceObjects : MonoBehaviour
{
    public static RaceObjects ins;

    public DerbyAPISpace.RaceManager raceManager;

    public bool isReverse;

    void OnEnable()
    {
        ins = this;
        isReverse = GameData.selectedLevel.isReverse;
        if (ArrowOnWallManager.ins != null)
        {
            ArrowOnWallManager.ins.Init();
        }
    }
}
