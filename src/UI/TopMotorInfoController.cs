/*
 * Shows the selected motor's grade icon and name. It polls MotorShowController each frame and
 * refreshes only when the selected motor reference changes. On each change it also spawns the
 * change effect at the icon, rotated -90 degrees about Z.
 */
using UnityEngine;

namespace UI{
	public class TopMotorInfoController : MonoBehaviour {
		
		public UISprite iconSprite;
		
		public UILabel nameLabel;

		public GameObject changeEffect;

		MotorData motorData;
		
		/// <summary>
		/// Calling Update from Start makes the first frame already show the motor and play the
		/// effect.
		/// </summary>
		void Start(){
			Update();
		}
		
		void Update(){
			if(motorData != MotorShowController.instance.SelectedMotor()){
				motorData = MotorShowController.instance.SelectedMotor();
				ShowIcon(motorData.motorGrade);
				ShowName(motorData.motorName);
				ShowEffect();
			}
		}
		
		void ShowIcon(int grade){
			UIInfo.SetMotorGradeIcon(iconSprite, grade);
		}
		
		void ShowName(string name){
			nameLabel.text = name;
		}

		void ShowEffect(){
			Instantiate(changeEffect, iconSprite.gameObject.transform.position, Quaternion.Euler(0, 0, -90));
		}
	}
}
