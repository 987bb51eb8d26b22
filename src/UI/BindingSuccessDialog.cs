/*
 * When the player confirms a successful binding, hides all login panels and starts the client
 * login.
 */
using UnityEngine;

namespace UI
{
	public class BindingSuccessDialog : MonoBehaviour
	{
		/// <summary>
		/// 登陆游戏
		/// </summary>
		public void Login()
		{
			AccountLoginController.instance.SetAllDisable();
			Client.ClientLogin.instance.Login();
		}
	}
}
