/*
 * Checks the registration form and sends the email with the hashed password. On success it turns
 * auto-login on, saves the new credentials and shows the success panel. Like the other dialogs, it
 * blocks overlapping requests with the shared isRequseting flag.
 */
using UnityEngine;

namespace UI
{
	public class RegistDialogController : MonoBehaviour
	{
		/// <summary>
		/// 注册账号输入框
		/// </summary>
		public UIInput Account;
		
		/// <summary>
		/// 密码输入框
		/// </summary>
		public UIInput Password;
		
		/// <summary>
		/// 密码重复输入框
		/// </summary>
		public UIInput ConfirmPassword;
		
		/// <summary>
		/// 用于输出提示的文本
		/// </summary>
		public UILabel TipsLabel;
		
		//中间量
		private string tempAccout;
		/// <summary>
		/// These hold the values actually sent, and the success callback saves them.
		/// </summary>
		private string tempPassword;
		
		private void OnEnable()
		{
			// The tip is reset each time the dialog is shown.
			TipsLabel.text = "请输入对应的账号信息！";
		}

		/// <summary>
		/// 注册，调用接口
		/// </summary>
		public void Regist()
		{
			//判断是否正在请求中
			if (AccountLoginController.instance.isRequseting)
			{
				return;
			}
			
			// Validation runs in the same order and with the same 6 to 15 character length rule as
			// binding. The first failing check sets the tip and sends nothing.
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
				TipsLabel.text = "正在注册账号...";
				
				AccountLoginController.instance.isRequseting = true;
				tempAccout = Account.value;
				tempPassword = StringEncryption.GetMd5_16(Password.value);
				Interface.RegistAccount(tempAccout, tempPassword, 
					delegate(int code)
					{
					switch (code)
					{
					case -1:
						AccountLoginController.instance.ShowFirstEnterGameTip();
						break;
					case 10000:
						GameData.isAutoLogin = true;
						// Registering a different account than the saved one wipes all PlayerPrefs
						// first. The wipe comes before SetLoginInfo, so the new credentials and
						// auto-login flag are written after it.
						if (!tempAccout.Equals(UserAllInfo.allInfo.account))
						{
							PlayerPrefs.DeleteAll();
						}
						UserAllInfo.allInfo.account = tempAccout;
						UserAllInfo.allInfo.password = tempPassword;
						AccountLoginController.instance.SetLoginInfo();
						AccountLoginController.instance.ShowRegistSuccessDialog();
						break;
					// For registration, 10003 means the email is already in use.
					case 10003:
						TipsLabel.text = "该邮箱账号已被注册，请重新输入！";
						break;
					}
					// The lock is released after every reply code.
					AccountLoginController.instance.isRequseting = false;
				});
			}
		}
		
		/// <summary>
		/// 取消
		/// </summary>
		public void Cancel()
		{
			//判断是否正在请求中
			if (AccountLoginController.instance.isRequseting)
			{
				return;
			}
			
			AccountLoginController.instance.ShowLoginDialog();
		}
	}
}
