/*
 * Animates one prize icon in the award display. It starts at zero scale and picks a particle
 * effect and glow color from the icon's sprite name. When several prizes are shown, it flies to a
 * grid slot while scaling up to 1.3 and then back to 1.
 */
using UnityEngine;


namespace UI
{
	public class LotteryItemAnimation : MonoBehaviour {
		
		
		public LotteryAwardDataController dataController;
		public ParticleSystem normalParticle;
		public ParticleSystem motorParticle;
		
		public UISprite sprLight;
		
		private Vector3 endPosition;

		// Use this for initialization
		void Start () {
			transform.localScale = Vector3.zero;
			
			if(dataController.Icon.spriteName.Contains("Icon_Motor"))
			{
				motorParticle.gameObject.SetActive(true);
				sprLight.gameObject.SetActive(true);
				sprLight.color = Color.green;
			}
			else if(dataController.Icon.spriteName.Equals("Icon_UI_More_Gem"))
			{
				normalParticle.gameObject.SetActive(true);
				sprLight.gameObject.SetActive(true);
				sprLight.color = Color.blue;
			}
			else{
				normalParticle.gameObject.SetActive(true);
				sprLight.gameObject.SetActive(false);
			}
			
			if(!LotteryAwardShowController.instance.onlyOne){
				if(dataController.AwardId < 5){
					// Two rows of five, 160 units apart: AwardId 0 to 4 sit at y 110, and 5 onward
					// at y -90. AwardId 7 lands at x 0, y -90.
					endPosition = new Vector3(-320+ (160*dataController.AwardId), 110f,0);
				}else{
					endPosition = new Vector3(-320+ (160*(dataController.AwardId - 5)) , -90f ,0);
				}
				MoveToPosition();
			}
		}
		
		private void MoveToPosition(){
			// Both tweens take 0.3 seconds. The sound plays when the move ends, and the scale
			// settles back to 1 over another 0.3 seconds.
			iTween.MoveTo(this.gameObject,iTween.Hash("x",endPosition.x,"y",endPosition.y,"z",endPosition.z,"islocal",true,"time",0.3f,"oncomplete","PlaySound"));
			iTween.ScaleTo(this.gameObject,iTween.Hash("x",1.3f,"y",1.3f,"z",1.3f,"time",0.3f,"oncomplete","ResetScale"));
		}
		
		private void PlaySound(){
			SoundManager.instance.PlayGetItem();
		}
		
		private void ResetScale(){
			iTween.ScaleTo(this.gameObject,iTween.Hash("x",1f,"y",1f,"z",1f,"time",0.3f));
		}
		
		/// <summary>
		/// Snaps to full scale at the slot so that a panel closed mid-animation shows settled
		/// items. With onlyOne, endPosition was never set and stays at the local origin.
		/// iTween.Stop with no arguments stops every running iTween.
		/// </summary>
		void OnDisable(){
			this.gameObject.transform.localScale = new Vector3(1f,1f,1f);
			this.gameObject.transform.localPosition = endPosition;
			iTween.Stop();
		}
	}
}
