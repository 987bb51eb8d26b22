using System.Runtime.CompilerServices;
using UnityEngine;

public class EffectToggleButton : MonoBehaviour
{
	public UIToggle toggle;

	public EffectToggleButton()
	{
	}

	private void Update()
	{
		toggle.value = !GameData.isEffectPaused;
	}

	private void OnClick()
	{
		GameData.isEffectPaused = GameData.isEffectPaused ? false : true;
		CommonUtil.SetDataBool("isEffectPaused", GameData.isEffectPaused);
		IsEnableAudio.ResumeCheck();
	}
}
