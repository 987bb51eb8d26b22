/*
 * Drives the brake motor from a held button: pressing starts braking, after closing the guide when
 * in the guide scene, and releasing ends it.
 */
using UnityEngine;

public class BrakeButton : MonoBehaviour
{
	/// <summary>
	/// Braking also ends whenever the button is disabled, so it cannot stay on if the button is
	/// hidden while held.
	/// </summary>
	private void OnDisable()
	{
		PlayExeMessage.instance.EndBrakeMotor();
	}

	public void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			if (GameData.isInGuideScene)
			{
				GuideExeMessage.instance.CloseGuide();
			}
			PlayExeMessage.instance.StartBrakeMotor();
		}
		else
		{
			PlayExeMessage.instance.EndBrakeMotor();
		}
	}
}
