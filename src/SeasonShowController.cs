using UnityEngine;

/// <summary>
/// The season screen: seasons in order; the shown one is UserAllInfo.seasonShowIndex.
/// </summary>
public class SeasonShowController : MonoBehaviour
{
    public SeasonData[] seasons;

    public SeasonData SelectedSeason()
    {
        return seasons[UserAllInfo.allInfo.seasonShowIndex];
    }
}
