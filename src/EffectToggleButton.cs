/*
 * Flips and saves the effect-paused setting on click, then has IsEnableAudio check again; the
 * toggle is redrawn from the setting every frame.
 */
using UnityEngine;

public class EffectToggleButton : MonoBehaviour
{
	public UIToggle toggle;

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
