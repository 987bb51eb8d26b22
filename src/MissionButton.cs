/*
 * Shows a badge on the mission button with the number of done missions, refreshed each time the
 * button is enabled, and opens the mission menu on click.
 */
using UnityEngine;

public class MissionButton : MonoBehaviour
{
    public AllMissionsController missionController;
    public GameObject tipTag;
    public UILabel countLabel;

    private int doneCount;

    void OnEnable()
    {
        missionController.UpdateAllMissions();
        if (missionController.DoneCount() > 0)
        {
            if (tipTag.activeInHierarchy == false)
            {
                tipTag.SetActive(true);
            }
            // The label is rewritten only when the count differs from the cached doneCount, which
            // starts at 0 and so differs from any count this branch sees.
            if (doneCount != missionController.DoneCount())
            {
                doneCount = missionController.DoneCount();
                countLabel.text = "" + doneCount;
            }
        }
        else
        {
            if (tipTag.activeInHierarchy)
            {
                tipTag.SetActive(false);
            }
        }
    }

    void OnClick()
    {
        MenuRootController.instance.ShowMenu(MenuType.MISSION);
    }
}
