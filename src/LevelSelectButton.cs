/*
 * Shows a level's map sprite and enables the button only while its season is unlocked. On click it
 * stores the level and opens level info.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour
{
	public SeasonData seasonData;

	public LevelData leveData;

	public UIButton uiButton;

	private void Start()
	{
		GetComponent<UISprite>().spriteName = leveData.levelMap;
		uiButton.normalSprite = leveData.levelMap;
	}

	private void OnEnable()
	{
		// Running Update on enable sets the button state before the first frame.
		Update();
	}

	private void Update()
	{
		uiButton.isEnabled = !seasonData.isLock;
	}

	private void OnClick()
	{
		GameData.selectedLevel = leveData;
		MenuRootController.instance.ShowMenu(MenuType.LEVEL_INFO);
	}
}
