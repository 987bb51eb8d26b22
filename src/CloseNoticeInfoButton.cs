/*
 * Closes the current dialog through DialogRootController when clicked.
 */
using UnityEngine;

public class CloseNoticeInfoButton : MonoBehaviour
{
	private void OnClick()
	{
		DialogRootController.instance.CloseDialog();
	}
}
