/*
 * Sets a unit row's icon and name once at Start. The sprite name ends with the MotorUnitType's
 * integer value, and the four listed types get fixed names while any other type keeps the label's
 * existing text.
 */
using UnityEngine;

namespace UI{
	public class UpdateUnitInfo : MonoBehaviour {
		
		public MotorUnitType type;
		
		public UISprite sprIcon;
		
		public UILabel labName;

		void Start () {
			sprIcon.spriteName = "Icon_Unit_" + (int)type;
			switch(type){
			case MotorUnitType.Brake :
				labName.text = "闪避";
				break;
			case MotorUnitType.Engine :
				labName.text = "速度";
				break;
			case MotorUnitType.Nitrogen :
				labName.text = "加速";
				break;
			case MotorUnitType.Tire :
				labName.text = "转弯";
				break;
			default :
				break;
			}
		}
	}
}
