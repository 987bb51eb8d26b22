/*
 * Fills the about screen's version and name labels at start from BillingManager, which asks the
 * native side for both values.
 */
using UnityEngine;

namespace UI
{
	public class AboutInfo : MonoBehaviour {

		public UILabel labVersion;
		public UILabel labName;
		// Use this for initialization
		void Start () {
			labVersion.text = BillingManager.instance.VesionCode();
			labName.text = BillingManager.instance.TitleName();
		
		}
		
	}
}
