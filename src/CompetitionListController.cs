/*
 * Shows the selected competition's leaderboard. After setting the name it requests the player's
 * ranking. On success it fills the rank and best-record labels and, when CompetitionController has
 * results, adds one CompetitionListItem per entry, highlights the player's row, sorts the grid and
 * resets the scroll. OnDisable destroys the rows, so each enable rebuilds the list.
 */
using UnityEngine;

public class CompetitionListController : MonoBehaviour {
    public GameObject grid;
    public UILabel competitionName;
	public UILabel myRank;
    public UILabel bestRecord;
    public UIScrollView scrollView;
    public static int count = 0;
    
    int playerRanking;
	private void OnEnable()
	{
		if (GameData.selectedComp == null) {
			return ;
		}
		
		competitionName.text = GameData.selectedComp.actName;

        if (!Interface.isNetworkConnected()) {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return ;
		}

        Interface.GetMyRanking(true, GameData.selectedComp, delegate(bool ondone) {
            if (ondone) {
                playerRanking = GameData.selectedComp.playerRanking;
                // A record time of 0 means there is no record.
                bestRecord.text = GameData.selectedComp.recordTime == 0 ? "无" : CommonUtil.GetFormatTime(GameData.selectedComp.recordTime);
                if (playerRanking > 0)
                {
                    myRank.text = "第 " + playerRanking.ToString() + " 名"; 
                }
                else
                {
                    myRank.text = "未排名";
                }
                // Without leaderboard data, only the player's own labels are filled.
                if (!CompetitionController.instance.hasPlayersRanking)
                {
                    return;
                }

				int len = CompetitionController.instance.compResults.Length;
                GameObject listItem;
                CompetitionListItem compItem;

				for (int i = 0; i < len; ++i)
                {
                    listItem = NGUITools.AddChild(grid, Resources.Load("CompetitionListItem") as GameObject);
                    compItem = listItem.GetComponent <CompetitionListItem>();

					compItem.pos.text = CompetitionController.instance.compResults[i].ranking.ToString();
                    compItem.labName.text = CompetitionController.instance.compResults[i].nickName;
                    compItem.motor.text = CommonUtil.GetMotorNameByMotorId(CompetitionController.instance.compResults[i].motorId);
                    compItem.time.text = CommonUtil.GetFormatTime(CompetitionController.instance.compResults[i].recordTime);
                    // Assumes entry i holds rank i + 1, so rank 3 highlights index 2; an unranked
                    // player (0) gives -1 and matches no row.
                    if (playerRanking - 1 == i)
                    {
                        compItem.background.color = new Color(74 / 255f, 74 / 255f, 255 / 255f, 160 / 255f);
                    }
                }
				// Sorting and the scroll reset run after all rows exist, so the view is
				// repositioned over the finished list.
				grid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
                scrollView.ResetPosition();
            }else {
				DialogRootController.instance.ShowDialog(DialogType.Timeout);
			}
        });

    }

    private void OnDisable()
    {
        //清空Grid
        foreach(Transform child in grid.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }
}
