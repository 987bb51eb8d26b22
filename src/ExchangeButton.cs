/*
 * Opens the ExchangeInput dialog on click; NGUI's OnClick message reaches this method even though
 * it is private.
 */
using UnityEngine;

public class ExchangeButton : MonoBehaviour
{
	private void OnClick()
	{
		DialogRootController.instance.ShowDialog(DialogType.ExchangeInput);
	}
}
