using UnityEngine;

/// <summary>
/// One prop of the prop screen: what it does and its price; LoadData takes its live state from GameData.propDatas.
/// </summary>
public class PropData : MonoBehaviour {

    public int propIndex;

    public PropInfo propInfo;

    public CostInfo buyCost;

    public int propCount;

    public bool isFree;

    public void LoadData() {
        propCount = GameData.propDatas[propIndex].propCount;
        isFree = GameData.propDatas[propIndex].isFree;
    }
}
