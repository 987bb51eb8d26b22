/*
 * After a network check, requests player rankings for GameData.selectedComp. It opens the
 * competition list only when the request succeeds, and otherwise shows a timeout dialog.
 */
using UnityEngine;

public class ShowCompetitionListButton : MonoBehaviour
{
    void OnClick()
    {
        if (Interface.isNetworkConnected() == false)
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
        Interface.GetAllPlayersRanking(true, GameData.selectedComp.actId, (ondone) =>
        {
            if (ondone)
            {
                MenuRootController.instance.ShowMenu(MenuType.COMPETITIONLIST);
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
            }
        });
    }
}
