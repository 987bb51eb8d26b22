/*
 * Asks PlayExeMessage to leave the level on each click.
 */
using UnityEngine;

namespace UI
{
	public class BackMainButton : MonoBehaviour
	{
		public void OnClick()
		{
			PlayExeMessage.instance.BackLevel();
		}
	}
}
