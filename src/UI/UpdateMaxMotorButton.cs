/*
 * Opens the motor upgrade menu unless it is already the current menu.
 */
using UnityEngine;

namespace UI {
    public class UpdateMaxMotorButton : MonoBehaviour {
        private void OnClick() {
            if (MenuRootController.instance.currentType() == MenuType.MOTOR_UPDATE) {
                return ;
            }
            MenuRootController.instance.ShowMenu(MenuType.MOTOR_UPDATE);
        }
    }
}
