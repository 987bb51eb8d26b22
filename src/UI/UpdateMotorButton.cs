/*
 * Enables the motor upgrade button only when the selected motor is unlocked, graying its text
 * otherwise. On click it opens the upgrade menu and advances the menu guide.
 */
using UnityEngine;

namespace UI {
    public class UpdateMotorButton : MonoBehaviour {
        public UIButton uiButton;
        public UISprite sprText;
        public GameObject goTip;

        private void OnEnable() {
            uiButton.isEnabled = !MotorShowController.instance.SelectedMotor().isLock;

            sprText.color = uiButton.isEnabled ? Color.white : GameData.starGrayColor;

            goTip.SetActive(!MotorShowController.instance.SelectedMotor().isLock);
        }
        private void OnClick() {
            MenuRootController.instance.ShowMenu(MenuType.MOTOR_UPDATE);
			
			// In the menu guide, the current step closes and the upgrade step opens.
			if (GameData.isShowMenuGuide) {
				GuideExeMessage.instance.CloseGuide();
				GuideExeMessage.instance.ShowGuide(GuideType.UPDATE_MOTOR);
			}
        }
    }
}
