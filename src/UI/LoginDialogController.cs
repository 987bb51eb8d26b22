/*
 * Runs the email login dialog. OnEnable fills the fields from the saved account. Login validates
 * them, strips spaces, hashes the password unless it is already 16 characters, and on success
 * saves the credentials with auto-login on and starts the client login. QuicklyLogin logs in with
 * the device username alone. Every request is guarded by the shared isRequseting flag, which each
 * callback clears.
 */
using UnityEngine;

namespace UI
{
	public class LoginDialogController : MonoBehaviour
	{
		/// <summary>
		/// 账号
		/// </summary>
		public UIInput Account;
		
		/// <summary>
		/// 密码
		/// </summary>
		public UIInput Password;
		
		/// <summary>
		/// 提示信息
		/// </summary>
		public UILabel errorLabel;
		
		//中间量
		private string tempAccout;
		/// <summary>
		/// These hold the values actually sent, so the success callback saves those rather than the
		/// current input text.
		/// </summary>
		private string tempPassword;
		
		private void OnEnable()
		{
			// The password field is filled with the saved value, which is the hash stored after an
			// earlier success, not the typed password.
			Account.value = UserAllInfo.allInfo.account;
			Password.value = UserAllInfo.allInfo.password;
			errorLabel.text = string.Empty;
		}
		
		/// <summary>
		/// 登陆
		/// </summary>
		public void Login()
		{
			//判断是否正在请求中
			if (AccountLoginController.instance.isRequseting)
			{
				return;
			}
			
			if (UIInfo.IsStringEmpty(Account.value) || UIInfo.IsStringEmpty(Password.value))
			{
				errorLabel.text = "账号或密码不能为空！";
				return;
			}
			
			if (!UIInfo.CheckEmail(Account.value))
			{
				errorLabel.text = "邮箱账号格式错误，请重新填写！";
				return;
			}
			
			errorLabel.text = "正在登陆...";
			
			AccountLoginController.instance.isRequseting = true;
			// Spaces are removed from the account after the email check has passed on the raw
			// text.
			tempAccout = Account.value.Replace(@" ", string.Empty);
			// A 16-character value only has its spaces removed, so a saved value that OnEnable
			// filled in and that is 16 characters is sent as it is. Any other length is hashed
			// after its spaces are removed. For example, "abc 1234" becomes "abc1234" and is then
			// hashed.
			tempPassword = Password.value.Length == 16 ? Password.value.Replace(@" ", string.Empty) : StringEncryption.GetMd5_16(Password.value.Replace(@" ", string.Empty));
			Interface.LoginAccount(tempAccout, tempPassword, 
				delegate(int code) {
				switch (code)
				{
				case -1:
					AccountLoginController.instance.ShowFirstEnterGameTip();
					break;
				// In LoginAccount replies, 10003 means success.
				case 10003:
					AccountLoginController.instance.SetAllDisable();
					GameData.isAutoLogin = true;
					UserAllInfo.allInfo.account = tempAccout;
					UserAllInfo.allInfo.password = tempPassword;
					AccountLoginController.instance.SetLoginInfo();
					AccountLoginController.instance.SetAllDisable();
					Client.ClientLogin.instance.Login();
					break;
				case 10010:
					errorLabel.text = "该邮箱未注册，请重新输入！";
					break;
				case 10011:
					errorLabel.text = "密码错误，请重新输入！";
					break;
				case 10019:
					AccountLoginController.instance.ShowBlockTip();
					break;
				default:
					break;
				}
				AccountLoginController.instance.isRequseting = false;
			});
		}
		
		/// <summary>
		/// 快速登陆
		/// </summary>
		public void QuicklyLogin()
		{
			//判断是否正在请求中
			if (AccountLoginController.instance.isRequseting)
			{
				return;
			}
			
			errorLabel.text = "正在登陆...";
			
			AccountLoginController.instance.isRequseting = true;
			// Quick login sends only the device username from LoadLoginInfo. Every code except -1
			// and 10019 goes on to the client login.
			Interface.QuickLoginAccount(UserAllInfo.allInfo.username, 
				delegate(int code) {
				switch (code)
				{
				case -1:
					//请求失败
					AccountLoginController.instance.ShowFirstEnterGameTip();
					break;
				case 10019:
					AccountLoginController.instance.ShowBlockTip();
					break;
				default:
					AccountLoginController.instance.SetAllDisable();
					Client.ClientLogin.instance.Login();
					break;
				}
				AccountLoginController.instance.isRequseting = false;
			});
		}
		
		/// <summary>
		/// 转到注册界面
		/// </summary>
		public void ShowRegist()
		{
			//判断是否正在请求中
			if (AccountLoginController.instance.isRequseting)
			{
				return;
			}
			AccountLoginController.instance.ShowRegistDialog();
		}
		
		/// <summary>
		/// 转到修改密码界面
		/// </summary>
		public void ShowForgetPasswordDialog()
		{
			//判断是否正在请求中
			if (AccountLoginController.instance.isRequseting)
			{
				return;
			}
			AccountLoginController.instance.ShowForgetPasswordDialog();
		}
	}
}
