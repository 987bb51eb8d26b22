/*
 * Switches play to button mode and saves it. Both turn flags are cleared so that no turn carries
 * over. It shares the click counter with ButtonModeButton and hides the tip after two clicks.
 */
using UnityEngine;

public class GravityModeButton : MonoBehaviour
{
	public GameObject tips;

	private void Start()
	{
		if (GameData.clickModeButtonTimes >= 2)
		{
			tips.SetActive(false);
		}
	}

	public void OnClick()
	{
		MenuRootController.instance.ChangeCurrentType(MenuType.BUTTON_PLAY);
		GameData.isButtonMode = true;
		CommonUtil.SetDataBool("isButtonMode", GameData.isButtonMode);
		GameData.isTurnLeft = false;
		GameData.isTurnRight = false;
		GameData.clickModeButtonTimes++;
		CommonUtil.SetDataInt("clickModeButtonTimes", GameData.clickModeButtonTimes, true);
		if (GameData.clickModeButtonTimes >= 2)
		{
			tips.SetActive(false);
		}
	}
}
