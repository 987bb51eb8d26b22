using UnityEngine;

/// <summary>
/// A season of levels: its index, price and lock; isLock follows GameData.seasonDatas.
/// </summary>
public class SeasonData : MonoBehaviour {

    public int seasonIndex;

    public string seasonName;

    public CostInfo unlockCost;

    public bool isLock;
}
