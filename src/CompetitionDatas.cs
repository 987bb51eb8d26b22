using System;

/// <summary>
/// A competition as the server lists it; isNew is kept on the device.
/// </summary>
public class CompetitionDatas
{
    public int actId;
    public string actName;
    public int actMap;
    public DateTime EndTime;
    public int limits;
    public CompetitionReward[] award;
    public bool isNew;
    public int playerRanking;
    public float recordTime;
    public int isFirst;
}
