/*
 * Shows the motor just won, identified by the static motorIndex, which must be set before the
 * dialog is enabled. The grade and name come from the MotorData on the matching
 * MotorShowController entry. Closing refreshes the lottery screen's motor icon and returns to the
 * award list dialog.
 */
using UnityEngine;

namespace UI
{
	public class LotteryGetMotorDialog : MonoBehaviour {

		public static int motorIndex;
		public UISprite motorSprite;
		public UISprite motorGrade;
		public UILabel motorName;

		void OnEnable(){

			SoundManager.instance.PlayGetItem();

			motorSprite.spriteName = "Icon_Motor_" + motorIndex;
			UIInfo.SetMotorGradeIcon(motorGrade,MotorShowController.instance.Motors[motorIndex].GetComponent<MotorData>().motorGrade);
			motorName.text = MotorShowController.instance.Motors[motorIndex].GetComponent<MotorData>().motorName;
		}

		public void CloseButton(){
			LotteryController.instance.DecideShowMotor();
			DialogRootController.instance.CloseDialog();
			DialogRootController.instance.ShowDialog(DialogType.LotteryAwardShowDialog);
		}
	}
}
