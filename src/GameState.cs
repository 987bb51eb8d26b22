/// <summary>
/// Where the race scene is.
/// </summary>
public static class GameState
{
    public enum GameStateEnum
    {
        None,
        RaceReady
    }

    public static GameStateEnum state;
}
