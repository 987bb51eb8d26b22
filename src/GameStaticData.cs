using UnityEngine;

/// <summary>
/// The race scene's live objects, set by the objects themselves as the scene starts.
/// </summary>
public static class GameStaticData
{
    public static GameObject player;
    public static MotorInputPlayer inputPlayer;
    public static MotorControl playerControl;
    public static DerbyAPISpace.RacerDetail playerDetail;
    public static DerbyAPISpace.RaceManager raceManager;
    public static MyRaceManager myRaceManager;
    public static RacePrepare racePrepare;
    public static MotorInfoContainner motorInfo;
    public static MotorCameraController motorCamera;
    public static bool magnet;

    public static WelnoVan.PauseController gameDestoryController;

    /// <summary>
    /// The pause controller of the race scene, the one GameDestoryInstance sets as gameDestoryController.
    /// </summary>
    public static WelnoVan.PauseController pauseController
    {
        get { return gameDestoryController; }
    }
}
