using System.Runtime.CompilerServices;
using UnityEngine;

namespace UI
{
	public class GarageButton : MonoBehaviour
	{
		public GarageButton()
		{
		}

		private void OnClick()
		{
			GameData.selectedLevel = null;
			MenuRootController.instance.ShowMenu(MenuType.GARAGE);
		}
	}
}
