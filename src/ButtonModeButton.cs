/*
 * Switches play to the non-button control mode and saves that choice. It also counts mode-button
 * clicks in a counter shared with GravityModeButton; once the count reaches two, the tip stays
 * hidden.
 */
using UnityEngine;

public class ButtonModeButton : MonoBehaviour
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
		MenuRootController.instance.ChangeCurrentType(MenuType.PLAY);
		GameData.isButtonMode = false;
		CommonUtil.SetDataBool("isButtonMode", GameData.isButtonMode);
		GameData.clickModeButtonTimes++;
		CommonUtil.SetDataInt("clickModeButtonTimes", GameData.clickModeButtonTimes, true);
		if (GameData.clickModeButtonTimes >= 2)
		{
			tips.SetActive(false);
		}
	}
}
