/// <summary>
/// One of a level's two star tasks: what to do, how much, and whether it is done.
/// </summary>
[System.Serializable]
public class LevelTask
{
    public TaskType type;

    public int exeCount;

    public bool isFinished;
}
