using System.Linq;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The multiplayer ranking (MUITYPLAY_RANK): each racer's rank from the race's standings (the knockout order in
    /// a knockout race, the player behind the racers still in once knocked out) and time (the player's finishing
    /// time, the race clock for the others), in GameData.MuityplayerInfos, where the results board reads them; the
    /// racers listed by rank.
    /// </summary>
    public class MuityplayRankBoard : MonoBehaviour
    {
        public UILabel ranking;

        void OnEnable()
        {
            DerbyAPISpace.RacerRecord[] racers = GameStaticData.raceManager.Racers.ToArray();
            bool knockout = GameData.selectedLevel.levelType == LevelType.MultiplayerKnockout;
            if (knockout)
            {
                EliminateRank.Instance().Sort();
            }
            for (int i = 0; i < racers.Length && i < GameData.MuityplayerInfos.Length; i++)
            {
                MuityplayerInfo info = GameData.MuityplayerInfos[i];
                info.Rank = (int)racers[i].RacerDetail.RacerStanding;
                info.Time = GameStaticData.raceManager.TimeTotal;
            }
            MuityplayerInfo player = GameData.MuityplayerInfos[0];
            player.Rank = knockout ? EliminateRank.Instance().GetPlayerStand() : GameData.selectedLevel.OverRank;
            player.Time = GameData.selectedLevel.OverTime;
            ranking.text = string.Join("\n", GameData.MuityplayerInfos.Take(racers.Length).OrderBy(p => p.Rank)
                .Select(p => p.Rank + " " + p.Nickname + " " + CommonUtil.GetFormatTime(p.Time)));
        }
    }
}
