using System.Collections.Generic;
using System.Linq;
using DerbyAPISpace;

/// <summary>
/// The knockout ranking of the race being run: the racers still in, by how far they have come; EliminateLast
/// takes the last one out, and the player's knock-out ends the player's race.
/// </summary>
public class EliminateRank
{
    static EliminateRank instance;

    readonly RaceManager race;
    List<RacerRecord> racing = new List<RacerRecord>();

    EliminateRank(RaceManager race)
    {
        this.race = race;
    }

    public static EliminateRank Instance()
    {
        if (instance == null || instance.race != GameStaticData.raceManager)
        {
            instance = new EliminateRank(GameStaticData.raceManager);
        }
        return instance;
    }

    public void Sort()
    {
        racing = race.Racers.Where(r => r && r.gameObject.activeSelf).OrderByDescending(r => r.RacerDetail.RacerDistance).ToList();
    }

    /// <summary>
    /// The player's place among the racers still in; once knocked out, behind all of them.
    /// </summary>
    public int GetPlayerStand()
    {
        int index = racing.FindIndex(r => r.IsHuman);
        return index < 0 ? racing.Count + 1 : index + 1;
    }

    public int GetTotalPlayer()
    {
        return racing.Count;
    }

    public void EliminateLast()
    {
        Sort();
        if (racing.Count == 0)
        {
            return;
        }
        RacerRecord last = racing[racing.Count - 1];
        last.gameObject.SetActive(false);
        racing.Remove(last);
        if (last.IsHuman)
        {
            GameStaticData.myRaceManager.PlayerWasEliminate();
        }
    }
}
