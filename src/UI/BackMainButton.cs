using UnityEngine;

namespace UI
{
	public class BackMainButton : MonoBehaviour
	{
		public BackMainButton()
		{
		}

		public void OnClick()
		{
			PlayExeMessage.instance.BackLevel();
		}
	}
}
