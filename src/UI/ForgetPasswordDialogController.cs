/*
 * Handles password reset by email code. GetVerificationCode validates the email and requests a
 * code, and on success starts a 60-tick countdown that keeps GetCodeButton disabled. ResetPassword
 * validates the form, sends the hashed new password with the code, and on success saves the
 * credentials with auto-login on and logs in. getCodeCD guards the code request, while the shared
 * isRequseting flag guards the reset and Cancel.
 */
using UnityEngine;

namespace UI
{
	public class ForgetPasswordDialogController : MonoBehaviour 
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
		public UIInput PasswordConfirm;
		
		/// <summary>
		/// 邮箱验证码输入框
		/// </summary>
		public UIInput Code;
		
		/// <summary>
		/// 提示信息
		/// </summary>
		public UILabel Tips;
		
		/// <summary>
		/// 获取验证码按钮
		/// </summary>
		public UIButton GetCodeButton;
		
		/// <summary>
		/// 获取验证码的CD倒计时，单位秒
		/// </summary>
		private int CDTime = 60;
		
		/// <summary>
		/// 按钮倒计时显示
		/// </summary>
		public UILabel GetCodeButtonLabel;
		
		/// <summary>
		/// 获取验证码的CD状态
		/// </summary>
		private bool getCodeCD;
		
		/// <summary>
		/// These hold the submitted account and hashed password, so the success callback saves
		/// exactly what was sent even if the inputs change meanwhile.
		/// </summary>
		private string tempAccout;
		private string tempPassword;

		private void OnEnable()
		{
			Tips.text = "点击“获取”将向您注册邮箱中发送验证码！";
		}
		
		/// <summary>
		/// 获取验证码接口
		/// </summary>
		public void GetVerificationCode()
		{
			//判断是否正在请求中
			if (getCodeCD || AccountLoginController.instance.isRequseting)
			{
				// Returns while a code request is pending or another login request is running.
				return;
			}
			
			if (UIInfo.IsStringEmpty(Account.value))
			{
				Tips.text = "邮箱账号不能为空！";
			}
			else if (!UIInfo.CheckEmail(Account.value))
			{
				Tips.text = "邮箱账号格式错误，请重新输入！";
			}
			else
			{
				// Despite its name, getCodeCD is cleared in the callback whatever the result, so
				// it only blocks a second request while one is pending. The 60-second wait is
				// enforced by disabling GetCodeButton in UpdateCDCode.
				getCodeCD = true;
				Tips.text = "正在请求验证码...";
				Interface.GetVerificationCode(Account.value, 
					delegate(int code) {
					switch (code)
					{
					case -1:
						Tips.text = "发送失败，请检查网络是否正常！";
						break;
					case 10000:
						Tips.text = "验证码已发送至您的注册邮箱，有效期60秒！";
						//开启监听函数
						CDTime = 60;
						// A zero delay makes the first tick run immediately, showing "59秒". Ticks
						// then follow each second, and the 60th tick brings CDTime to 0.
						InvokeRepeating("UpdateCDCode", 0.0f, 1.0f);
						break;
					case 10015:
						Tips.text = "发送失败，请检查邮箱是否有效！";
						break;
					case 10017:
						Tips.text = "该邮箱账号未注册，请重新输入！";
						break;
					case 10019:
						AccountLoginController.instance.ShowBlockTip();
						break;
					}
					getCodeCD = false;
				});
			}
		}
		
		/// <summary>
		/// CD监听
		/// </summary>
		public void UpdateCDCode()
		{
			// Decrement before display. CDTime starts at 60, so the label shows 59 down to 0.
			CDTime--;
			GetCodeButtonLabel.text = CDTime + "秒";
			//重定义按钮状态
			GetCodeButton.isEnabled = false;
			// At 0 the button is re-enabled, its label restored, and the repeating call cancelled.
			if (CDTime <= 0)
			{
				GetCodeButton.isEnabled = true;
				GetCodeButtonLabel.text = "获取";
				CancelInvoke("UpdateCDCode");
			}
		}
		
		/// <summary>
		/// 修改密码
		/// </summary>
		public void ResetPassword()
		{
			//判断是否正在请求中
			if (AccountLoginController.instance.isRequseting)
			{
				return;
			}
			
			if (UIInfo.IsStringEmpty(Account.value) || UIInfo.IsStringEmpty(Password.value) || UIInfo.IsStringEmpty(PasswordConfirm.value))
			{
				Tips.text = "请完整输入以上内容！";
			}
			else if (!UIInfo.CheckEmail(Account.value))
			{
				Tips.text = "邮箱账号格式错误，请重新输入！";
			}
			else if (!Password.value.Equals(PasswordConfirm.value))
			{
				Tips.text = "两次输入的密码不相同，请重新输入！";
			}
			else
			{
				Tips.text = "正在重置密码...";
				
				AccountLoginController.instance.isRequseting = true;
				tempAccout = Account.value;
				// The new password is hashed with GetMd5_16 before sending, matching what the
				// login paths send.
				tempPassword = StringEncryption.GetMd5_16(Password.value);
				Interface.UpdatePassword(tempAccout, 
					tempPassword, 
					Code.value, 
					delegate(int code) {
					switch (code)
					{
					case -1:
						Tips.text = "密码重置失败，请检查网络是否正常！";
						break;
					case 10000:
						Tips.text = "重置成功，正在登陆...";
						//修改账号信息
						GameData.isAutoLogin = true;
						UserAllInfo.allInfo.account = tempAccout;
						UserAllInfo.allInfo.password = tempPassword;
						AccountLoginController.instance.SetLoginInfo();
						//登陆
						AccountLoginController.instance.SetAllDisable();
						Client.ClientLogin.instance.Login();
						break;
					case 10013:
						Tips.text = "验证码错误，请重新输入！";
						break;
					case 10014:
						Tips.text = "密码重置失败，请重新尝试或者联系客服！";
						break;
					case 10016:
						Tips.text = "验证码无效，请重新获取！";
						break;
					case 10017:
						Tips.text = "该邮箱账号未注册，请重新输入！";
						break;
					case 10019:
						AccountLoginController.instance.ShowBlockTip();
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
			
			// Returns to the login dialog only when no request is pending.
			AccountLoginController.instance.ShowLoginDialog();
		}
	}
}
