/*
 * Click handler that logs out through the login controller's Logout.
 */
using UnityEngine;

namespace UI
{
	public class LogoutButton : MonoBehaviour
	{
		/// <summary>
		/// 点击退出登陆的响应
		/// </summary>
		private void OnClick()
		{
			AccountLoginController.instance.Logout();
		}
	}
}
