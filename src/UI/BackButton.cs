/*
 * Goes back a menu on click or on Escape. Escape is ignored while a dialog shows, and both are
 * ignored while the showroom moves or play is starting.
 */
using UnityEngine;

namespace UI
{
	public class BackButton : MonoBehaviour
	{
		private void Update()
		{
			if (!GameData.isShowDialog && Input.GetKeyDown(KeyCode.Escape))
			{
				OnClick();
			}
		}

		public void OnClick()
		{
			if (MotorShowController.instance.IsMoving || GameData.isStartToPlay)
			{
				return;
			}
			MenuRootController.instance.BackMenu();
		}
	}
}
