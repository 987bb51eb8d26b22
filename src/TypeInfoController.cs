/*
 * Sets the header text once per enable from the current menu type. For the PROP and MATCH_PALYER
 * menus the text depends on the selected level's type, so GameData.selectedLevel must be set
 * before those menus open. Menus and level types without a case leave the previous text unchanged.
 */
using UnityEngine;

public class TypeInfoController : MonoBehaviour {
	
	public UILabel typeInfo;
	
	void OnEnable(){
		switch(MenuRootController.instance.currentType()){
		case MenuType.USER_CENTER : 
			typeInfo.text = "用户中心";
			break;
		case MenuType.WEAPON : 
			typeInfo.text = "武器选择";
			break;
		case MenuType.MISSION :
			typeInfo.text = "任务";
			break;
		case MenuType.STORE :
			typeInfo.text = "商城";
			break;
		case MenuType.LEVEL :
			typeInfo.text = "闯关模式";
			break;
		case MenuType.LOTTERY :
			typeInfo.text = "夺宝";
			break;
		case MenuType.PROP : 
			// Classic, Knockout and Fence levels get the same heading as the LEVEL menu.
			switch(GameData.selectedLevel.levelType){
			case LevelType.Classic:
			case LevelType.Knockout:
			case LevelType.Fence :
				typeInfo.text = "闯关模式";
				break;
			case LevelType.Competition:
				typeInfo.text = "赛事模式";
				break;
			case LevelType.MultiplayerClassic:
				typeInfo.text = "多人竞速";
				break;
			case LevelType.MultiplayerKnockout:
				typeInfo.text = "多人淘汰";
				break;
			}
			break;
		case MenuType.COMPETITIONSUMMARY :
		case MenuType.COMPETITIONDETAILS :
		case MenuType.COMPETITIONLIST :
			typeInfo.text = "赛事模式";
			break;
		case MenuType.MUILTY_PLAYER :
			typeInfo.text = "多人对战";
			break;
		case MenuType.MATCH_PALYER :
			switch(GameData.selectedLevel.levelType){
			case LevelType.MultiplayerClassic:
				typeInfo.text = "多人竞速";
				break;
			case LevelType.MultiplayerKnockout:
				typeInfo.text = "多人淘汰";
				break;
			}
			break;
		default :
			break;
		}
	}

}
