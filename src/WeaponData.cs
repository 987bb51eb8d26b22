/*
 * WeaponSaveData stores one weapon's count and forever flag. WeaponData copies those two values
 * from GameData.weaponDatas at its weaponIndex on Start, on enable and every frame, so weaponIndex
 * must be a valid index there.
 */
using UnityEngine;

public class WeaponSaveData{
	
	public int weaponCount;
	
	public bool isForever;
}

public class WeaponData : MonoBehaviour {
	
	public int weaponIndex;
	
	public string weaponName;
	
	public WeaponType type;
	
	public CostInfo buyCost;
	
	public int damageValue;
	
	public int weaponCount;
	
	public bool isSelected;
	
	public bool isForever;

	void Start () {
		Update();
	}
	
	void OnEnable(){
		Update();
	}

	void Update () {
		UpdateValue();
	}
	
	public void UpdateValue(){
		weaponCount = GameData.weaponDatas[weaponIndex].weaponCount;
		isForever = GameData.weaponDatas[weaponIndex].isForever;
	}
	
}
