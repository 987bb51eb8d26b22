using System.Runtime.CompilerServices;
using UnityEngine;

public class CloseNoticeInfoButton : MonoBehaviour
{
	public CloseNoticeInfoButton()
	{
	}

	private void OnClick()
	{
		DialogRootController.instance.CloseDialog();
	}
}
