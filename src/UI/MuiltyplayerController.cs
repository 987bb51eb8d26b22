/*
 * Holds the multiplayer reward tables and starts multiplayer races by setting the board's shared
 * LevelData and opening the garage. It also computes an online player figure locally:
 * CurrentPlayerCount scaled by an hourly fraction, interpolated by minute, with separate weekday
 * and weekend curves.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace UI {
    public class MuiltyplayerController : MonoBehaviour {
	    public static MuiltyplayerController instance;
	    public int CurrentPlayerCount;
	    public MultiRewardInfo[] RewardInfo;

	    void Awake()
	    {
		    // Replaces any Inspector array with two fresh entries: index 0 for MultiplayerClassic
		    // and index 1 for MultiplayerKnockout.
		    RewardInfo = new MultiRewardInfo[2];
		    for (int i = 0; i < RewardInfo.Length; i++) {
				    RewardInfo [i] = new MultiRewardInfo ();
		    }
		    instance = this;
	    }

	    /// <summary>
	    /// rank is 1-based, so rank 1 reads rewards[0]; non-multiplayer types return null.
	    /// </summary>
	    public List<MultiRewardData> GetRewardList(LevelType type, int rank)
	    {
		    switch (type) {
		    case LevelType.MultiplayerClassic:
				    return RewardInfo[0].rewards[rank - 1].rwdList;
		    case LevelType.MultiplayerKnockout:
				    return RewardInfo[1].rewards[rank - 1].rwdList;
		    default:
				    return null;
		    }
	    }
        
        public void StartClassicGame()
	    {
		    MuiltyplayerBoard.instance.levelData.levelType = LevelType.MultiplayerClassic;
		    GameData.selectedLevel = MuiltyplayerBoard.instance.levelData;
		    MenuRootController.instance.ShowMenu(MenuType.GARAGE);
	    }

	    public void StartKnockoutGame()
	    {
		    MuiltyplayerBoard.instance.levelData.levelType = LevelType.MultiplayerKnockout;
		    GameData.selectedLevel = MuiltyplayerBoard.instance.levelData;
		    MenuRootController.instance.ShowMenu(MenuType.GARAGE);
	    }

	    /// <summary>
	    /// Blends the current and next hour's fractions by minute. On a weekday at 10:30 this gives
	    /// 0.28 + 0.5 × (0.34 − 0.28) = 0.31, so 1000 players yields 310, and the result is drawn
	    /// from 310 up to 372.
	    /// </summary>
	    public int GetCurrentPlayerCount()
	    {
            int hour = DateTime.Now.Hour;
            
		    int baseCount;
            if (DateTime.Now.DayOfWeek != DayOfWeek.Saturday && DateTime.Now.DayOfWeek != DayOfWeek.Sunday)
            {
                baseCount = (int)(
                    CurrentPlayerCount * 
                    ((DateTime.Now.Minute / 60f) * (workingDays[hour + 1] - workingDays[hour]) + workingDays[hour])
                    );
            }
            else
            {
                baseCount = (int)(
                    CurrentPlayerCount * 
                    ((DateTime.Now.Minute / 60f) * (weekend[hour + 1] - weekend[hour]) + weekend[hour])
                    );
            }
		    return (int)UnityEngine.Random.Range(baseCount, 1.2f * baseCount);
	        }

        /// <summary>
        /// Each curve has 25 entries, so hour + 1 stays in range at hour 23.
        /// </summary>
        private float[] workingDays = new float[]
	    {
		    .15f,
		    .12f,
		    .08f,
		    .05f,
		    .02f,
		    .035f,
		    .05f,
		    .09f,
		    .15f,
		    .20f,
		    .28f,
			.34f,
			.36f,
			.35f,
			.28f,
			.22f,
			.18f,
			.2f,
			.23f,
			.28f,
			.35f,
			.29f,
			.25f,
			.20f,
			.15f
	    };
	    
	    private float[] weekend = new float[]
	    {
		    .17f,
		    .15f,
		    .10f,
		    .05f,
		    .03f,
		    .035f,
		    .06f,
		    .09f,
		    .16f,
		    .24f,
		    .28f,
		    .35f,
		    .38f,
		    .36f,
		    .32f,
		    .28f,
		    .26f,
		    .24f,
		    .26f,
		    .30f,
		    .35f,
		    .29f,
		    .25f,
		    .20f,
		    .15f
	    };
    }
}
