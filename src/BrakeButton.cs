using System.Runtime.CompilerServices;
using UnityEngine;

public class BrakeButton : MonoBehaviour
{
	public BrakeButton()
	{
	}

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
