/*
 * Opens the store menu and selects one of four tab toggles while setting the other three false, so
 * toggles must hold at least four entries. The order is index 0 diamond, 1 gold, 2 spree and 3
 * motor.
 */
using UnityEngine;

public class StoreBoardController : MonoBehaviour {
	
	public static StoreBoardController instance;
	
	public UIToggle[] toggles;
	
	public void Init(){
        instance = this;
	}
	
	void ShowStore(){
		MenuRootController.instance.ShowMenu(MenuType.STORE);
	}
	
	public void ShowGold(){
		ShowStore();
		toggles[0].value = false;
		toggles[1].value = true;
		toggles[2].value = false;
		toggles[3].value = false;
	}
	
	public void ShowDiamond(){
		ShowStore();
		toggles[0].value = true;
		toggles[1].value = false;
		toggles[2].value = false;
		toggles[3].value = false;
	}
	
	public void ShowSpree(){
		ShowStore();
		toggles[0].value = false;
		toggles[1].value = false;
		toggles[2].value = true;
		toggles[3].value = false;
	}

	public void ShowMotor(){
		ShowStore();
		toggles[0].value = false;
		toggles[1].value = false;
		toggles[2].value = false;
		toggles[3].value = true;
	}
	
}
