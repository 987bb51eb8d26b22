/*
 * Asks PlayExeMessage to switch the camera on each click.
 */
using UnityEngine;

public class CameraButton : MonoBehaviour
{
	public void OnClick()
	{
		PlayExeMessage.instance.ChangeCamera();
	}
}
