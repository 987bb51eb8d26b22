/*
 * Top bar that shows the gold, diamond and star totals plus context widgets for the current menu.
 * Each time it is enabled, UpdateInfo hides every widget and reactivates those the current
 * MenuType needs. Every frame it compares cached counts with GameData. A gold or diamond change
 * starts an iTween count animation that calls UpdateGoldText or UpdateDiamondText by name with
 * each intermediate value, while stars are written directly.
 */
using UnityEngine;

public class TopBoardController : MonoBehaviour{

	public UILabel goldLabel;

	public UILabel diamondLabel;

	public UILabel starLabel;

	/// <summary>
	/// Cached shown values start at -1, so the first Update sees a difference and fills the labels;
	/// for example, 200 gold animates from -1 up to 200.
	/// </summary>
	int goldCount = -1;
	
	int diamondCount = -1;
	
	int starCount = -1;
	
	float goldTime = 0f;
	
	float diamondTime = 0f;

	public GameObject goBackButton;

	public GameObject goMotorInfo;

	public GameObject goTypeInfo;

	public GameObject goUserInfo;
	
	public GameObject goGold;
	
	public GameObject goDiamond;
	
	public GameObject goStar;

	void OnEnable(){
		UpdateInfo();
	}

	void Update(){
		UpdateGold();
		UpdateDiamond();
		UpdateStar();
	}

	void SetAllDisable(){
		goBackButton.SetActive(false);
		goUserInfo.SetActive(false);
		goMotorInfo.SetActive(false);
		goTypeInfo.SetActive(false);
		goGold.SetActive(false);
		goDiamond.SetActive(false);
		goStar.SetActive(false);
	}

	/// <summary>
	/// MAIN shows user info and the three counters. GARAGE shows the counters, back button and
	/// motor info. MOTOR_VIEW shows only the back button and motor info. Every other menu gets the
	/// back button, type info and counters.
	/// </summary>
	void UpdateInfo(){
		SetAllDisable();
		switch(MenuRootController.instance.currentType()){
		case MenuType.MAIN : 
			goUserInfo.SetActive(true);
			goGold.SetActive(true);
			goDiamond.SetActive(true);
			goStar.SetActive(true);
			break;
		case MenuType.GARAGE :
			goGold.SetActive(true);
			goDiamond.SetActive(true);
			goStar.SetActive(true);
			goBackButton.SetActive(true);
			goMotorInfo.SetActive(true);
			break;
		case MenuType.MOTOR_VIEW :
			goBackButton.SetActive(true);
			goMotorInfo.SetActive(true);
			break;
		default : 
			goBackButton.SetActive(true);
			goTypeInfo.SetActive(true);
			goGold.SetActive(true);
			goDiamond.SetActive(true);
			goStar.SetActive(true);
			break;
		}
	}

	void UpdateGold(){
		if(goldCount != GameData.goldCount){
			// The cache is updated right after the tween starts, so the next change animates from
			// this target value rather than from what the label currently shows. ignoretimescale
			// keeps the count moving while the time scale is zero.
			iTween.ValueTo(gameObject, iTween.Hash("from", goldCount, 
			                                       "to", GameData.goldCount,
			                                       "onupdate", "UpdateGoldText",
			                                       "ignoretimescale", true));
			goldCount = GameData.goldCount;
		}
	}
	
	/// <summary>
	/// Public because iTween reaches it through the method name given in "onupdate"; renaming it
	/// stops the label from updating.
	/// </summary>
	public void UpdateGoldText(int value){
		goldLabel.text = value + "";
	}
	
	void UpdateDiamond(){
		if(diamondCount != GameData.diamondCount){
			iTween.ValueTo(gameObject, iTween.Hash("from", diamondCount, 
			                                       "to", GameData.diamondCount,
			                                       "onupdate", "UpdateDiamondText",
			                                       "ignoretimescale", true));
			diamondCount = GameData.diamondCount;
		}
	}
	
	public void UpdateDiamondText(int value){
		diamondLabel.text = value + "";
	}

	void UpdateStar(){
		if(starCount != GameData.allStarCount){
			starCount = GameData.allStarCount;
			starLabel.text = starCount + "";
		}
	}
	
	public void EnterUserCenter(){
		MenuRootController.instance.ShowMenu(MenuType.USER_CENTER);
	}
}
