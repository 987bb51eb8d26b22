/// <summary>
/// A level's live state in SeasonSaveData.levelDatas.
/// </summary>
public class LevelSaveData
{
    public bool isLock;

    public bool isNew;

    public int playerRank;

    public float recordTime;

    public int starCount;

    public LevelTask[] tasks;
}
