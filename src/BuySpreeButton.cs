/*
 * Shows a spree bundle's price and opens its dialog from ShowSpree. Every frame after the bless
 * spree is bought, its button is hidden.
 */
using UnityEngine;

public class BuySpreeButton : MonoBehaviour
{
	public DialogType spreeType;

	public SpreeData spreeData;

	public UILabel payCountLabel;

	private void Start()
	{
		// A cost of zero is displayed as 0.10 instead of 0.00.
		if (spreeData.buyCost.value == 0)
		{
			payCountLabel.text = "0.10";
		}
		else
		{
			payCountLabel.text = spreeData.buyCost.value + ".00";
		}
	}

	private void Update()
	{
		if (spreeType == DialogType.BlessSpree && GameData.hasBuyBlessSpree)
		{
			gameObject.SetActive(false);
		}
	}

	public void ShowSpree()
	{
		DialogRootController.instance.ShowDialog(spreeType);
	}
}
