using System.Runtime.CompilerServices;
using UnityEngine;

public class CameraButton : MonoBehaviour
{
	public CameraButton()
	{
	}

	public void OnClick()
	{
		PlayExeMessage.instance.ChangeCamera();
	}
}
