/*
 * Fills the competition detail header with the selected competition's name and map image,
 * refreshes the motor showcase and its index points, then centers the points row.
 */
using UnityEngine;

public class CompetitionDitailsController : MonoBehaviour {
	public UILabel competitionName;
	public UISprite competitionImage;
	public GameObject leftSelectButton;
	public GameObject rightSelectButton;

	public UIWidget indexPoints;

	private void OnEnable()
	{
		if (GameData.selectedComp == null) {
			return ;
		}

		competitionName.text = GameData.selectedComp.actName;
        competitionImage.spriteName = UI.UIInfo.GetLevelMapSpriteByMapId(GameData.selectedComp.actMap);

        // The motors are refreshed before their count is read below.
        MotorShowController.instance.updateShowMotors();
        MotorIndexPoints.instance.updateSelectedPoints();
        
        // Shifts the points left of center by 15 for each extra motor; 4 motors give -45.
        float pos = -15f * (MotorShowController.instance.Motors.Length - 1);

        indexPoints.leftAnchor.Set(0.5f, pos);
        indexPoints.UpdateAnchors();
	}
}
