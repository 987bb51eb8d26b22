/*
 * Shows a promo motor's gift count, its price with two decimals and its grade icon, and opens that
 * motor's promo on click.
 */
using UI;
using UnityEngine;

public class BuyMotorPromoButton : MonoBehaviour
{
	public MotorData motorData;

	public UILabel priceLabel;

	public UILabel handselLabel;

	public UISprite sprGradeIcon;

	private void Start()
	{
		handselLabel.text = "x" + motorData.handselCost.value;
		priceLabel.text = motorData.promoCost.value.ToString("0.00");
		UIInfo.SetMotorGradeIcon(sprGradeIcon, motorData.motorGrade);
	}

	private void OnClick()
	{
		MotorPromo.instance.ShowPromoWithoutStore(motorData.motorIndex);
	}
}
