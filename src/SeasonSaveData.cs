/// <summary>
/// A season's live state in GameData.seasonDatas.
/// </summary>
public class SeasonSaveData
{
    public bool isLock;

    public int starCount;

    public LevelSaveData[] levelDatas;
}
