/*
 * Holds the serializable prize tables and drives the lottery screen. LotteryController shows a
 * countdown to the next free gold and diamond draw, updated once a second from the last draw times
 * fetched on enable. CalculatAward deducts the draw's cost, sums the drawn prizes per award type,
 * and sends the resulting totals to the server under short keys, refunding the cost if that call
 * fails. GetAward later adds the same summed amounts to the local counts and saves them, so it
 * relies on CalculatedAward from the latest CalculatAward.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class LotteryLevelData
{
	public int lotteryLevelCount;
	
	public int probabilities;
}

[System.Serializable]
public class MotorLotteryData
{
	public int motorId;
	
	public int probabilities;
}

[System.Serializable]
public class LotteryData
{
	public int lotteryIndex;

	public LotteryAwardType type;

	public string lotteryName;

	/// <summary>
	/// Hidden in the inspector; LotteryShowController displays it as the prize amount.
	/// </summary>
	[HideInInspector]
	public int lotteryCount;

    /// <summary>
    /// An empty array makes LotteryShowController show its fixed text with no number instead of a
    /// count.
    /// </summary>
    public LotteryLevelData[] lotteryLevelData;
	
	public MotorLotteryData[] motorLotteryData;
	
	public int probabilities;
	
}

namespace UI
{
	public class LotteryController : MonoBehaviour {
		/// <summary>
		/// Untyped list of LotteryAwardData entries for the current draw; CalculatAward casts each
		/// item, so any other type in it throws.
		/// </summary>
		[HideInInspector]
		public ArrayList lotteryAwardDatas;
		
		/// <summary>
		/// Per-type sum of the drawn counts. For Motor, GetAward uses the value as a motor index
		/// rather than as a quantity.
		/// </summary>
		[HideInInspector]
		public Dictionary<LotteryAwardType,int> CalculatedAward;

		/// <summary>
		/// Maps a short server key to the new total after the draw: g for gold, d for diamonds, w1
		/// to w3 for weapons and p1 to p6 for props.
		/// </summary>
		[HideInInspector]
		public Dictionary<string,int> AwardDataForServer;

		public static LotteryController instance;
		
		public UILabel GoldFreeCountDown;
		
		public GameObject GoldLotteryFree;
		
		public GameObject GoldLottryOne;
		
		public UILabel DiamondFreeCountDown;
		
		public GameObject DiamondLotteryFree;
		
		public GameObject DiamondLotteryOne;
		
		public GameObject ChaonengIcon;
		
		public GameObject BianfuIcon;

		private TimeSpan remainGoldTime;

		/// <summary>
		/// Seconds since the last gold draw. TryShowFreeLottery adds one per tick, so it advances
		/// with the one-second repeat rather than being re-read from the clock.
		/// </summary>
		private double goldTime;

		private TimeSpan remainDiamondTime;

		private double diamondTime;

		/// <summary>
		/// DecideShowMotor runs here once; LotteryGetMotorDialog calls it again after a motor is
		/// won.
		/// </summary>
		void Start(){
			instance = this;
			lotteryAwardDatas = new ArrayList();
			CalculatedAward = new Dictionary<LotteryAwardType, int>();
			AwardDataForServer = new Dictionary<string, int>();
			DecideShowMotor();
		}

		/// <summary>
		/// Shows the paid buttons first, then fetches the last draw times. The one-second countdown
		/// starts only if that fetch succeeds, and OnDisable stops it.
		/// </summary>
		void OnEnable(){
			ResetShowInfo();
			Interface.GetLastLotteryTime(true,(getTime)=>{
				if(getTime){
					updateLotteryTime();
					InvokeRepeating("TryShowFreeLottery",0,1);
				}else{
					ResetShowInfo();
				}
				});

		}

		void ResetShowInfo(){
			GoldLotteryFree.SetActive(false);
			GoldLottryOne.SetActive(true);
			GoldFreeCountDown.gameObject.SetActive(false);
			DiamondLotteryFree.SetActive(false);
			DiamondLotteryOne.SetActive(true);
			DiamondFreeCountDown.gameObject.SetActive(false);
		}

		/// <summary>
		/// Turns the stored last-draw times into elapsed seconds; for example, a draw two hours ago
		/// gives 7200.
		/// </summary>
		void updateLotteryTime(){
			remainGoldTime = DateTime.Now - UIInfo.GetTime (UserAllInfo.allInfo.lastGoldLotteryTime);
			goldTime = remainGoldTime.TotalSeconds;
			
			remainDiamondTime = DateTime.Now - UIInfo.GetTime (UserAllInfo.allInfo.lastDiamondLotteryTime);
			diamondTime = remainDiamondTime.TotalSeconds;
		}
		
		void OnDisable(){
			CancelInvoke("TryShowFreeLottery");
		}
		
		/// <summary>
		/// Each call ticks both timers once and shows either the free button or the paid button for
		/// each currency.
		/// </summary>
		void TryShowFreeLottery () {
			if (shouldShowGoldFreeLottery ()) {
				GoldLotteryFree.SetActive (true);
				GoldLottryOne.SetActive (false);
			} else {
				GoldLotteryFree.SetActive (false);
				GoldLottryOne.SetActive (true);
			}
			
			if (shouldShowDiamondFreeLottery ()) {
				DiamondLotteryFree.SetActive (true);
				DiamondLotteryOne.SetActive (false);
			} else {
				DiamondLotteryFree.SetActive (false);
				DiamondLotteryOne.SetActive (true);
			}

		}

		bool shouldShowGoldFreeLottery(){
			// The increment comes before the check, so the very first tick already counts one
			// second.
			goldTime++;
			if (Interface.isNetworkConnected()) {
				if(!GoldFreeCountDown.gameObject.activeSelf){
					GoldFreeCountDown.gameObject.SetActive(true);
				}
				// Example: GoldFreeHour 24 gives 86400 seconds. With 86000 elapsed, the label
				// shows the remaining 400 seconds as 00:06:40. At 0 or less, the free button
				// appears.
				if (LotteryButton.instance.GoldFreeHour * 3600 - goldTime > 0) {
					GoldFreeCountDown.text = getShowTime (LotteryButton.instance.GoldFreeHour * 3600 - goldTime);
					return false;
				} else {
					GoldFreeCountDown.text = "可以免费抽一次啦！";
					return true;
				}
			} else {
				// Without a network, the countdown is hidden and the free draw is not offered,
				// though goldTime keeps counting.
				GoldFreeCountDown.gameObject.SetActive(false);
				return false;
			}

		}

		/// <summary>
		/// Same rules as the gold check, using DiamondFreeHour and diamondTime.
		/// </summary>
		bool shouldShowDiamondFreeLottery(){
			diamondTime++;
			if (Interface.isNetworkConnected()) {
				if(!DiamondFreeCountDown.gameObject.activeSelf){
					DiamondFreeCountDown.gameObject.SetActive(true);
				}
				if (LotteryButton.instance.DiamondFreeHour * 3600 - diamondTime > 0) {
					DiamondFreeCountDown.text = getShowTime (LotteryButton.instance.DiamondFreeHour * 3600 - diamondTime);
					return false;
				} else {
					DiamondFreeCountDown.text = "可以免费抽一次啦！";
					return true;
				}
			}else{
				DiamondFreeCountDown.gameObject.SetActive(false);
				return false;
			}
		}

		/// <summary>
		/// Formats seconds by adding them to midnight on 1 January 1970 and reading the parts back,
		/// folding whole days into hours. For example, 90061 seconds lands on day 2 at 01:01:01 and
		/// is shown as 25:01:01 followed by a fixed suffix.
		/// </summary>
		string getShowTime(double time){
			// The format string has no date or time fields, so ToString yields fixed text for that
			// midnight whatever the current time is.
			DateTime dt = DateTime.Parse(DateTime.Now.ToString("1970-01-01 00:00:00")).AddSeconds(time);
			string second = dt.Second.ToString();
			string minute =dt.Minute.ToString();
			string hour = ((dt.Day-1)*24+dt.Hour).ToString();
			if(minute.Length<2){
				minute = "0"+minute;
			}
			if(second.Length<2){
				second = "0"+second;
			}
			// Hours are padded to two digits only; 100 or more hours show in full.
			if(hour.Length<2){
				hour="0"+hour;
			}
			return hour+":"+minute+":"+second+" 后免费";
		}

		/// <summary>
		/// Looks at motor entry 12: if it is unlocked but not hired, the Bianfu icon is shown;
		/// otherwise the Chaoneng icon is shown.
		/// </summary>
		public void DecideShowMotor(){
			if(!GameData.motorDatas[12].isLock && !GameData.motorDatas[12].isHired){
				ShowBianfu();
			}else{
				ShowChaoneng();
			}
		}

		private void ShowChaoneng(){
			ChaonengIcon.SetActive(true);
			BianfuIcon.SetActive(false);
		}

		private void ShowBianfu(){
			ChaonengIcon.SetActive(false);
			BianfuIcon.SetActive(true);
		}

		public void CalculatAward(CostInfo costInfo){
			
			// The cost is taken before the server call, and the failure branch adds the same value
			// back. Cost types other than Diamond and Gold change no balance here.
			switch (costInfo.type) {
			case CostType.Diamond:
				// GameData is lowered first and the new value is copied to UserAllInfo, so both
				// hold the same balance.
				UserAllInfo.allInfo.diamond = GameData.diamondCount -= costInfo.value;
				break;
			case CostType.Gold:
				UserAllInfo.allInfo.gold = GameData.goldCount -= costInfo.value;
				break;

			}
			// Cleared on each draw, so both maps hold only this draw's results.
			CalculatedAward.Clear ();
			AwardDataForServer.Clear();
			LotteryAwardData awardData;
			for(int i = 0;i<lotteryAwardDatas.Count;i++){
				awardData = (LotteryAwardData)lotteryAwardDatas[i];
				
				// Summing per type: three Missile entries with counts 1, 2 and 1 give a single
				// Missile entry of 4.
				if(!CalculatedAward.ContainsKey(awardData.awardType)){
					CalculatedAward.Add(awardData.awardType,awardData.count);
				}else{
					int count = CalculatedAward[awardData.awardType];
					count += awardData.count;
					CalculatedAward[awardData.awardType] = count;
				}
				// Once the list has any entry, Coin and Diamond are present with 0 if not won, so
				// the server still receives the current gold and diamond totals.
				if(!CalculatedAward.ContainsKey(LotteryAwardType.Coin)){
					CalculatedAward.Add(LotteryAwardType.Coin,0);
				}
				
				if(!CalculatedAward.ContainsKey(LotteryAwardType.Diamond)){
					CalculatedAward.Add(LotteryAwardType.Diamond,0);
				}
				
			}
			
			// Visits each entry once. Each becomes one AwardDataForServer item through
			// getSignByLotteryType, whose returned key is not used here.
			Dictionary<LotteryAwardType,int>.Enumerator enumerator = CalculatedAward.GetEnumerator();
			for (int i = 0; i < CalculatedAward.Count; i++) {
				if (enumerator.MoveNext()) {
					getSignByLotteryType(enumerator.Current.Key, enumerator.Current.Value);
				}
			}

			Interface.GetLotteryAward(AwardDataForServer,costInfo,true, (isSuccess)=>{
				if(isSuccess) {
					// A draw with cost value 0 re-reads the stored draw times, so the countdown
					// restarts from them.
					if(costInfo.value == 0){
						updateLotteryTime();
					}
					DialogRootController.instance.ShowDialog(DialogType.LotteryAwardShowDialog);
					GameAnalytics.EventAnaytics("Lottery_Success_" + costInfo.type + "_"+ costInfo.value);
				}else{
					switch (costInfo.type) {
					case CostType.Diamond:
						UserAllInfo.allInfo.diamond = GameData.diamondCount += costInfo.value;
						break;
					case CostType.Gold:
						UserAllInfo.allInfo.gold = GameData.goldCount += costInfo.value;
						break;
						
					}
					
					DialogRootController.instance.ShowDialog(DialogType.Timeout);
					GameAnalytics.EventAnaytics("Lottery_Fail_" + costInfo.type + "_"+ costInfo.value);
				}
				});

		}
		

		/// <summary>
		/// Applies CalculatedAward to GameData, mirrors the result into UserAllInfo, and saves each
		/// changed value through CommonUtil. Each call adds the amounts again, so it belongs once
		/// after each successful draw.
		/// </summary>
		public void GetAward(){
			foreach (KeyValuePair<LotteryAwardType,int> pair in CalculatedAward) {
				switch(pair.Key){
				case LotteryAwardType.Coin:
					UserAllInfo.allInfo.gold = GameData.goldCount += pair.Value;
					CommonUtil.SetDataInt("GoldCount",UserAllInfo.allInfo.gold,true);
					break;
				case LotteryAwardType.Diamond:
					UserAllInfo.allInfo.diamond = GameData.diamondCount += pair.Value;
					CommonUtil.SetDataInt("DiamondCount",UserAllInfo.allInfo.diamond,true);
					break;
				// Here the value is a motor index. That motor becomes unlocked and not hired, both
				// in memory and in saved data.
				case LotteryAwardType.Motor:
					GameData.motorDatas[pair.Value].isLock = UserAllInfo.allInfo.motorDatas[pair.Value].isLock = false;
					CommonUtil.SetDataBool ("Motor" + pair.Value + "Lock", false);
					GameData.motorDatas[pair.Value].isHired = UserAllInfo.allInfo.motorDatas[pair.Value].isHired = false;
					CommonUtil.SetDataBool ("Motor" + pair.Value + "Hired", false);
					break;
				case LotteryAwardType.Weapon_Cactus:
					// The weapon and prop cases differ only in the array index and the save key.
					// The key is built from the enum's integer value, as in Weapon plus index plus
					// Count.
					UserAllInfo.allInfo.weaponDatas[(int)WeaponType.Cactus].weaponCount = GameData.weaponDatas[(int)WeaponType.Cactus].weaponCount += pair.Value;
					CommonUtil.SetDataInt("Weapon" + (int)WeaponType.Cactus + "Count", GameData.weaponDatas[(int)WeaponType.Cactus].weaponCount, true);
					break;
				case LotteryAwardType.Weapon_Chain:
					UserAllInfo.allInfo.weaponDatas[(int)WeaponType.Chain].weaponCount = GameData.weaponDatas[(int)WeaponType.Chain].weaponCount += pair.Value;
					CommonUtil.SetDataInt("Weapon" + (int)WeaponType.Chain + "Count", GameData.weaponDatas[(int)WeaponType.Chain].weaponCount, true);
					break;
				case LotteryAwardType.Weapon_Bat:
					UserAllInfo.allInfo.weaponDatas[(int)WeaponType.Bat].weaponCount = GameData.weaponDatas[(int)WeaponType.Bat].weaponCount += pair.Value;
					CommonUtil.SetDataInt("Weapon" + (int)WeaponType.Bat + "Count", GameData.weaponDatas[(int)WeaponType.Bat].weaponCount, true);
					break;
				case LotteryAwardType.Missile:
					UserAllInfo.allInfo.propDatas[(int)PropType.Missile].propCount = GameData.propDatas[(int)PropType.Missile].propCount += pair.Value;
					CommonUtil.SetDataInt("Prop" + (int)PropType.Missile + "Count", GameData.propDatas[(int)PropType.Missile].propCount, true);
					break;
				case LotteryAwardType.StartSprint:
					UserAllInfo.allInfo.propDatas[(int)PropType.StartSprint].propCount = GameData.propDatas[(int)PropType.StartSprint].propCount += pair.Value;
					CommonUtil.SetDataInt("Prop" + (int)PropType.StartSprint + "Count", GameData.propDatas[(int)PropType.StartSprint].propCount, true);
					break;
				case LotteryAwardType.Reserve_Doubled:
					UserAllInfo.allInfo.propDatas[(int)PropType.Reserve].propCount = GameData.propDatas[(int)PropType.Reserve].propCount += pair.Value;
					CommonUtil.SetDataInt("Prop" + (int)PropType.Reserve + "Count", GameData.propDatas[(int)PropType.Reserve].propCount, true);
					break;
				case LotteryAwardType.Shield:
					UserAllInfo.allInfo.propDatas[(int)PropType.Shield].propCount = GameData.propDatas[(int)PropType.Shield].propCount += pair.Value;
					CommonUtil.SetDataInt("Prop" + (int)PropType.Shield + "Count", GameData.propDatas[(int)PropType.Shield].propCount, true);
					break;
				case LotteryAwardType.RevivalSprint:
					UserAllInfo.allInfo.propDatas[(int)PropType.RevivalSprint].propCount = GameData.propDatas[(int)PropType.RevivalSprint].propCount += pair.Value;
					CommonUtil.SetDataInt("Prop" + (int)PropType.RevivalSprint + "Count", GameData.propDatas[(int)PropType.RevivalSprint].propCount, true);
					break;
				case LotteryAwardType.Performance:
					UserAllInfo.allInfo.propDatas[(int)PropType.Performance].propCount = GameData.propDatas[(int)PropType.Performance].propCount += pair.Value;
					CommonUtil.SetDataInt("Prop" + (int)PropType.Performance + "Count", GameData.propDatas[(int)PropType.Performance].propCount, true);
					break;
				}
			}

		}

		/// <summary>
		/// Adds one server entry for the type and returns its key. Currencies and item counts are
		/// sent as the total after the award: 1000 gold with a Coin award of 200 sends g as 1200.
		/// Motor sends its value unchanged. Dictionary.Add throws if the key is already present.
		/// </summary>
		private string getSignByLotteryType(LotteryAwardType type,int count){
			string sign;
			switch(type){
			case LotteryAwardType.Coin:
				sign = "g";
				AwardDataForServer.Add(sign,GameData.goldCount+count);
				break;
			case LotteryAwardType.Diamond:
				sign = "d";
				AwardDataForServer.Add(sign,GameData.diamondCount+count);
				break;
			case LotteryAwardType.Motor:
				sign = "m";
				AwardDataForServer.Add(sign,count);
				break;
			case LotteryAwardType.Weapon_Cactus:
				sign = "w1";
				AwardDataForServer.Add(sign,GameData.weaponDatas[(int)WeaponType.Cactus].weaponCount+count);
				break;
			case LotteryAwardType.Weapon_Chain:
				sign = "w2";
				AwardDataForServer.Add(sign,GameData.weaponDatas[(int)WeaponType.Chain].weaponCount+count);
				break;
			case LotteryAwardType.Weapon_Bat:
				sign = "w3";
				AwardDataForServer.Add(sign,GameData.weaponDatas[(int)WeaponType.Bat].weaponCount+count);
				break;
			case LotteryAwardType.Missile:
				sign = "p6";
				AwardDataForServer.Add(sign,GameData.propDatas[(int)PropType.Missile].propCount+count);
				break;
			case LotteryAwardType.StartSprint:
				sign = "p1";
				AwardDataForServer.Add(sign,GameData.propDatas[(int)PropType.StartSprint].propCount+count);
				break;
			case LotteryAwardType.Reserve_Doubled:
				sign = "p2";
				AwardDataForServer.Add(sign,GameData.propDatas[(int)PropType.Reserve].propCount+count);
				break;
			case LotteryAwardType.Shield:
				sign = "p3";
				AwardDataForServer.Add(sign,GameData.propDatas[(int)PropType.Shield].propCount+count);
				break;
			case LotteryAwardType.RevivalSprint:
				sign = "p4";
				AwardDataForServer.Add(sign,GameData.propDatas[(int)PropType.RevivalSprint].propCount+count);
				break;
			case LotteryAwardType.Performance:
				sign = "p5";
				AwardDataForServer.Add(sign,GameData.propDatas[(int)PropType.Performance].propCount+count);
				break;
			// Types not listed are sent under the gold key, added to the gold balance.
			default:
				sign = "g";
				AwardDataForServer.Add(sign,GameData.goldCount+count);
				break;
			}
			return sign;

		}
	}
}
