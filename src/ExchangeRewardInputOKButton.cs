/*
 * Validates and submits the contact form for claiming a competition prize. OnEnable fills
 * nickname, phone and address from CompetitionController.telAndAddress and uses full label alpha
 * to mark real values. OnClick checks nickname, then phone, then address, stops at the first
 * failure and shows only that field's error label. Once all three pass, it posts phone and
 * address. initLabel hides every message, so at most one shows after each step.
 */
using Gallanix.Update;
using System.Text.RegularExpressions;
using UnityEngine;

public class ExchangeRewardInputOKButton : MonoBehaviour
{
	public UIInput NickName;

	public UIInput TelNum;

	public UIInput Address;

	public GameObject TipInfoLabel;

	public GameObject NickNameErrorLabel;

	public GameObject TelNumErrorLabel;

	public GameObject AddressErrorLabel;

	public GameObject NickNameLimitedLabel;

	public BoxCollider NickNameInputCollider;

	private void Start()
	{
		// The word filter must be loaded before FilterWords runs in OnClick.
		DFA.Load();
	}

	private void OnEnable()
	{
		initLabel();
		TipInfoLabel.SetActive(true);
		// The nickname input is disabled, so the name comes only from stored data.
		NickNameInputCollider.enabled = false;
		if (CompetitionController.instance.telAndAddress.nickname != null && !CompetitionController.instance.telAndAddress.nickname.Equals(string.Empty))
		{
			NickName.label.text = CompetitionController.instance.telAndAddress.nickname;
			NickName.label.color = new Color(1f, 1f, 1f, 1f);
		}
		else
		{
			NickName.label.text = "请至少参与一场赛事！";
			// Alpha below 1 marks placeholder text; OnClick rejects any field whose label is not
			// fully opaque.
			NickName.label.color = new Color(1f, 1f, 1f, 0.403921574f);
		}
		if (CompetitionController.instance.telAndAddress.phone != null && !CompetitionController.instance.telAndAddress.phone.Equals(string.Empty))
		{
			TelNum.label.text = CompetitionController.instance.telAndAddress.phone;
			TelNum.label.color = new Color(1f, 1f, 1f, 1f);
		}
		if (CompetitionController.instance.telAndAddress.address != null && !CompetitionController.instance.telAndAddress.address.Equals(string.Empty))
		{
			Address.label.text = CompetitionController.instance.telAndAddress.address;
			Address.label.color = new Color(1f, 1f, 1f, 1f);
		}
	}

	private void Update()
	{
		// Spaces are stripped every frame, so the length check counts the name without them.
		NickName.label.text = NickName.label.text.Replace(" ", string.Empty);
	}

	private void OnClick()
	{
		// The nickname must be real text of 2 to 8 characters.
		if (NickName.label.color.a < 1f || NickName.label.text.Length < 2 || NickName.label.text.Length > 8)
		{
			initLabel();
			NickNameErrorLabel.SetActive(true);
			return;
		}
		bool hasBadWord = true;
		DFA.FilterWords(NickName.label.text, out hasBadWord);
		if (hasBadWord)
		{
			initLabel();
			NickNameLimitedLabel.SetActive(true);
			return;
		}
		initLabel();
		TipInfoLabel.SetActive(true);
		// A phone passes as a landline or as a mobile number. A landline has an area code of 3 or
		// 4 digits starting with 0, with optional brackets, then an optional dash or space and 8
		// or 7 digits, for example 010-12345678. A mobile number has 11 digits starting with 1.
		if (TelNum.label.color.a < 1f || !Regex.IsMatch(TelNum.label.text, "^\\(0\\d{2}\\)[- ]?\\d{8}$|^0\\d{2}[- ]?\\d{8}$|^\\(0\\d{3}\\)[- ]?\\d{7}$|^0\\d{3}[- ]?\\d{7}$") && !Regex.IsMatch(TelNum.label.text, "^1\\d{10}$"))
		{
			initLabel();
			TelNumErrorLabel.SetActive(true);
			return;
		}
		initLabel();
		TipInfoLabel.SetActive(true);
		// The address must be 10 to 30 word characters or CJK ideographs, so spaces and
		// punctuation make it fail.
		if (Address.label.color.a < 1f || !Regex.IsMatch(Address.label.text, "^[\\w\\u4E00-\\u9FA5\\uF900-\\uFA2D]{10,30}$"))
		{
			initLabel();
			AddressErrorLabel.SetActive(true);
			return;
		}
		initLabel();
		TipInfoLabel.SetActive(true);
		if (!Interface.isNetworkConnected())
		{
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return;
		}
        // Only phone and address are posted; the nickname is checked but not sent.
        Interface.PostTelAndAddress(true, TelNum.label.text, Address.label.text, delegate(bool ondone)
        {
            if (ondone)
            {
				initLabel();
                DialogRootController.instance.CloseDialog();
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
            }
        });
	}

	private void initLabel()
	{
		TipInfoLabel.SetActive(false);
		NickNameErrorLabel.SetActive(false);
		TelNumErrorLabel.SetActive(false);
		AddressErrorLabel.SetActive(false);
		NickNameLimitedLabel.SetActive(false);
	}
}
