/// <summary>
/// A prop slot's live state in GameData.propDatas, indexed by PropType.
/// </summary>
public class PropSaveData
{
    public int propCount;

    public bool isFree;
}
