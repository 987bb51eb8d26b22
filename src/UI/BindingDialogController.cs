/*
 * Checks the bind-account form and sends the email and hashed password to the server. The shared
 * isRequseting flag keeps a second request from starting while one is pending. The callback either
 * saves the login and shows the success panel, reports that the email is taken, or falls back to
 * the first-connection tip.
 */
using UnityEngine;

namespace UI
{
	public class BindingDialogController : MonoBehaviour
	{
		/// <summary>
		/// 账号输入框
		/// </summary>
		public UIInput Account;
		
		/// <summary>
		/// 密码输入框
		/// </summary>
		public UIInput Password;
		
		/// <summary>
		/// 重复密码输入框
		/// </summary>
		public UIInput ConfirmPassword;
		
		/// <summary>
		/// 用于输出提示的文本
		/// </summary>
		public UILabel TipsLabel;
		
		/// <summary>
		/// The tip text is reset each time the dialog is shown, so a message from an earlier
		/// attempt does not linger.
		/// </summary>
		private void OnEnable()
		{
			TipsLabel.text = "为了您的数据安全，请绑定账号！";
		}
		
		/// <summary>
		/// 绑定账号，调用接口
		/// </summary>
		public void Binding()
		{
			//判断是否正在请求中
			if (AccountLoginController.instance.isRequseting)
			{
				return;
			}
			
			// Checks run in order: all fields filled, then email format, then password length 6 to
			// 15 inclusive, then the two passwords match. The first failure sets the tip and sends
			// nothing. For example, a 5-character password is rejected and a 15-character one
			// passes.
			if (UIInfo.IsStringEmpty(Account.value) || UIInfo.IsStringEmpty(Password.value) || UIInfo.IsStringEmpty(ConfirmPassword.value))
			{
				TipsLabel.text = "邮箱账号或密码不能为空！";
			}
			else if (!UIInfo.CheckEmail(Account.value))
			{
				TipsLabel.text = "邮箱账号格式错误，请重新填写！";
			}
			else if (Password.value.Length < 6 || Password.value.Length > 15)
			{
				TipsLabel.text = "密码长度不符合要求！";
			}
			else if (!Password.value.Equals(ConfirmPassword.value))
			{
				TipsLabel.text = "两次输入的密码不相同，请重新输入！";
			}
			else
			{
				TipsLabel.text = "正在绑定账号...";
				
				AccountLoginController.instance.isRequseting = true;
				// Only the GetMd5_16 hash of the password is sent.
				Interface.BindingAccount(Account.value, 
					StringEncryption.GetMd5_16(Password.value), 
					delegate(int code) {
					switch (code)
					{
					case -1:
						//请求失败
						AccountLoginController.instance.ShowFirstEnterGameTip();
						break;
					case 10000:
						//成功
						AccountLoginController.instance.SetLoginInfo();
						AccountLoginController.instance.ShowBindingSuccessDialog();
						break;
					// Here 10003 means the email is already registered.
					case 10003:
						TipsLabel.text = "该邮箱账号已被注册，请重新输入！";
						break;
					}
					// The lock is released after every reply code, so the form can be submitted
					// again.
					AccountLoginController.instance.isRequseting = false;
				});
			}
		}
	}
}
