/*
 * Toggles between automatic and manual attack and saves the setting. The attack button shows only
 * in manual mode, and the label shows 自动 or 手动 to match.
 */
using UnityEngine;

public class ChangeButton : MonoBehaviour
{
	public UILabel showLabel;

	public GameObject attackButton;

	private void Start()
	{
	}

	/// <summary>
	/// The label is refreshed on each enable so it matches the saved setting.
	/// </summary>
	private void OnEnable()
	{
		if (GameData.isAutoAttack)
		{
			showLabel.text = "自动";
		}
		else
		{
			showLabel.text = "手动";
		}
	}

	private void OnClick()
	{
		GameData.isAutoAttack = (GameData.isAutoAttack ? false : true);
		CommonUtil.SetDataBool("isAutoAttack", GameData.isAutoAttack);
		attackButton.SetActive(!GameData.isAutoAttack);
		if (GameData.isAutoAttack)
		{
			showLabel.text = "自动";
		}
		else
		{
			showLabel.text = "手动";
		}
	}
}
