/*
 * Fills a prize entry's labels once at start: the name label comes straight from the data. For the
 * count label, a prize with no level data gets a fixed text with no number, the three weapon types
 * show the count followed by a suffix, and every other type shows x before the count, for example
 * x3.
 */
using UnityEngine;

public class LotteryShowController : MonoBehaviour {

	public LotteryData lotteryData;
	public UILabel nameLabel;
	public UILabel countLabel;


	// Use this for initialization
	void Start () {
		nameLabel.text = lotteryData.lotteryName;
		if(lotteryData.lotteryLevelData.Length<=0){
			countLabel.text = "永久";
		}else if(lotteryData.type == LotteryAwardType.Weapon_Cactus || lotteryData.type == LotteryAwardType.Weapon_Chain ||lotteryData.type == LotteryAwardType.Weapon_Bat){
			countLabel.text = lotteryData.lotteryCount+"次";
		}else{
			countLabel.text = "x"+lotteryData.lotteryCount;
		}
		
	}
}
