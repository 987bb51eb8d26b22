/*
 * Clears the selected level and opens the garage menu.
 */
using UnityEngine;

namespace UI
{
	public class GarageButton : MonoBehaviour
	{
		private void OnClick()
		{
			GameData.selectedLevel = null;
			MenuRootController.instance.ShowMenu(MenuType.GARAGE);
		}
	}
}
