/*
 * Opens the lottery menu through the root controller, then selects the gold tab (toggles[1]) or
 * the diamond tab (toggles[0]) by setting both toggles.
 */
using UnityEngine;

public class LotteryBoardController : MonoBehaviour 
{
	public MenuRootController rootController;
	public UIToggle[] toggles;
	
	private void ShowStore()
	{
		rootController.ShowMenu(MenuType.LOTTERY);
	}
	
	public void ShowGold()
	{
		ShowStore();
		toggles[0].value = false;
		toggles[1].value = true;
	}
	
	public void ShowDiamond()
	{
		ShowStore();
		toggles[0].value = true;
		toggles[1].value = false; 
	}
}
