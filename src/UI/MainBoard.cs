/*
 * Drives the main menu. Escape calls the native exit only after the menu UI has loaded and while
 * no guide or dialog is shown. Each time the board is enabled, it resets the motor display and
 * shows the more, review and exchange buttons according to BillingManager.
 */
using UnityEngine;

namespace UI
{
	public class MainBoard : MonoBehaviour {
		
		public GameObject goExchangeButton;
		public GameObject goMoreButton;
		public GameObject goReviewButton;
		// Update is called once per frame
		void Update () {
			
			if(MenuUIManager.isLoadUIFinished && Input.GetKeyUp(KeyCode.Escape) && !GameData.isShowMenuGuide && !GameData.isShowDialog){
				BillingManager.instance.ExitGame();
			}
			
			
		}
		
		void OnEnable(){
			MotorShowController.instance.resetMotors();
			MotorIndexPoints.instance.resetPoints();
			goMoreButton.SetActive(BillingManager.instance.isMoreGame());
			// isReviewGame always returns false, so the review button stays hidden.
			goReviewButton.SetActive(BillingManager.instance.isReviewGame());
			goExchangeButton.SetActive(BillingManager.instance.isExchangeSpree());
			
			
		}
	}
}
