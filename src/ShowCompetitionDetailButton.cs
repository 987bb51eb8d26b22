/*
 * Shows one competition's name, map image, new flag and time left whenever enabled. A click clears
 * and saves the new flag, stores the competition and its level in GameData, and opens the details
 * menu.
 */
using UnityEngine;

public class ShowCompetitionDetailButton : MonoBehaviour
{

    public CompetitionDatas _data;

    public UILabel competitionName;

    public UISprite competitionImage;

    public UILabel compeitionLeftTime;

    public GameObject New;

    void OnEnable()
    {
        UpdateInfo();
    }

    public void UpdateInfo()
    {

        if (_data == null)
        {
            return;
        }
        this.New.SetActive(_data.isNew);
        this.competitionName.text = _data.actName;
        this.competitionImage.spriteName = UI.UIInfo.GetLevelMapSpriteByMapId(_data.actMap);
        // Time left is EndTime minus the local time now, and it is refreshed only on enable.
        this.compeitionLeftTime.text = UI.UIInfo.GetFullFormatTime(_data.EndTime - System.DateTime.Now);
    }

    void OnClick()
    {

        if (_data == null)
        {
            return;
        }

        SoundManager.instance.PlayButtonClickEffect();

        if (_data.isNew)
        {
            _data.isNew = false;
            CommonUtil.SetDataBool("Comp" + _data.actId + "New", false);
            New.SetActive(false);
        }

        GameData.selectedComp = _data;
        GameData.selectedLevel = CompetitionController.instance.SelectCompLevelData(_data);
        MenuRootController.instance.ShowMenu(MenuType.COMPETITIONDETAILS);

    }
}
