/*
 * Drives the login screen. Start loads the saved device id, credentials and auto-login flag, then
 * TryLogin either logs in straight away or picks a panel from the network state, the saved account
 * and that flag. Every Show method calls SetAllDisable first and then turns on one panel, so only
 * one panel is visible at a time. The dialog controllers reach this class through the static
 * instance. They share isRequseting to block overlapping server calls and call SetLoginInfo to
 * save credentials after a successful reply. Logout clears state and reloads scene 0.
 */
using UnityEngine;

namespace UI
{
	/// <summary>
	/// instance is assigned in Awake, so other scripts can use it only after this object has
	/// awakened; a later copy would overwrite it.
	/// </summary>
	public class AccountLoginController : MonoBehaviour
	{
		/// <summary>
		/// 实例
		/// </summary>
		public static AccountLoginController instance;

		/// <summary>
		/// 完整的登录界面背景
		/// </summary>
		public GameObject BackGround;

		/// <summary>
		/// 用于显示加载进度的对话框
		/// </summary>
		public GameObject Loading;

		/// <summary>
		/// 第一次登录且无网络的提示界面
		/// </summary>
		public GameObject NoConnectTip;

		/// <summary>
		/// 必须在登陆界面打开状态下运行第一次连接
		/// </summary>
		public GameObject FirstEnterGameTip;

		/// <summary>
		/// 完整的登录对话框
		/// </summary>
		public GameObject LoginDialog;

		/// <summary>
		/// 完整的绑定账号对话框
		/// </summary>
		public GameObject BindingDialog;

		/// <summary>
		/// 绑定成功的对话框
		/// </summary>
		public GameObject BindingSuccessDialog;

		/// <summary>
		/// 绑定失败的选项界面
		/// </summary>
		public GameObject BindingCancelDialog;

		/// <summary>
		/// 完整的账号注册界面
		/// </summary>
		public GameObject RegistDialog;

		/// <summary>
		/// 注册成功对话框
		/// </summary>
		public GameObject RegistSuccessDialog;

		/// <summary>
		/// 完整的修改密码界面
		/// </summary>
		public GameObject ForgetPasswordDialog;

		/// <summary>
		/// 玩家账号被封的提示
		/// </summary>
		public GameObject BlockTip;

		/// <summary>
		/// 游客账号被限制登陆的提示
		/// </summary>
		public GameObject BindingAccountTip;

		/// <summary>
		/// UI--进度条
		/// </summary>
		public GameObject ProgressBar;

		/// <summary>
		/// 是否正在请求中
		/// </summary>
		public bool isRequseting;
		
		/// <summary>
		/// 是否开启连续登陆
		/// </summary>
		private bool isRepeatLogin;

		private void Awake()
		{
			instance = this;
		}

		void Start ()
		{
			// Cleared before any request. Dialog controllers set it true while a server call is
			// pending and back to false in that call's callback.
			isRequseting = false;
			//初始化数据
			LoadLoginInfo();
			
			//尝试登陆
			TryLogin();
		}
		
		/// <summary>
		/// 读取登陆所需要的数据
		/// </summary>
		private void LoadLoginInfo()
		{
			// The device username is found in order: the saved UID, then getIMSI from the Android
			// Java helper, then Unity's deviceUniqueIdentifier. Each next source is tried only
			// when the previous one gave null or empty.
			UserAllInfo.allInfo.username = CommonUtil.GetDataString("UserAllDataUID", string.Empty);
			if (string.IsNullOrEmpty(UserAllInfo.allInfo.username))
			{
				// The using block disposes the AndroidJavaClass reference right after the single
				// static call.
				using (var common = new AndroidJavaClass("com.mogoomobile.Common.CommonUtil"))
				{
					UserAllInfo.allInfo.username = common.CallStatic<string>("getIMSI");
				}
				if (string.IsNullOrEmpty(UserAllInfo.allInfo.username))
				{
					UserAllInfo.allInfo.username = SystemInfo.deviceUniqueIdentifier;
				}
			}
			// An empty account string means no account has been saved, and TryLogin branches on
			// that.
			UserAllInfo.allInfo.loginTime = CommonUtil.GetDataString("UserAllDataLoginTime", string.Empty);
			UserAllInfo.allInfo.account = CommonUtil.GetDataString("UserAllDataAccount", string.Empty);
			UserAllInfo.allInfo.password = CommonUtil.GetDataString("UserAllDataPassword", string.Empty);
			
			//是否自动登陆
			GameData.isAutoLogin = CommonUtil.GetDataBool("UserAllDataAutoLogin", false);
		}

		/// <summary>
		/// Writes the same keys that LoadLoginInfo reads, so the next Start sees these values. It
		/// is called after a successful login, binding, registration or password reset.
		/// </summary>
		public void SetLoginInfo()
		{
			CommonUtil.SetDataBool("UserAllDataAutoLogin", GameData.isAutoLogin);
			CommonUtil.SetDataString("UserAllDataUID", UserAllInfo.allInfo.username, true);
			CommonUtil.SetDataString("UserAllDataLoginTime", UserAllInfo.allInfo.loginTime, true);
			CommonUtil.SetDataString("UserAllDataAccount", UserAllInfo.allInfo.account, true);
			CommonUtil.SetDataString("UserAllDataPassword", UserAllInfo.allInfo.password, true);
		}
		
		/// <summary>
		/// 尝试登陆游戏
		/// </summary>
		public void TryLogin()
		{
			// Hides every panel and shows only the loading dialog, without the progress bar, while
			// the route is decided.
			ShowLoading(false);
			
			//检查网络状态
			if (!Interface.isNetworkConnected())
			{
				// Offline, no request is sent. A device with no saved account gets the
				// first-connection tip, and one with an account gets the no-connection tip.
				if (string.IsNullOrEmpty(UserAllInfo.allInfo.account))
				{
					ShowFirstEnterGameTip();
				}
				else
				{
					ShowNoConnectTip();
				}
				return;
			}
			
			//登陆账号
			if (string.IsNullOrEmpty(UserAllInfo.allInfo.account))
			{
				//没有账号
				Interface.CheckUsername(UserAllInfo.allInfo.username, 
					delegate(int code) {
					// In this CheckUsername reply, 10003 means the account must be bound, whereas
					// in LoginAccount 10003 means success. -1 is a failed request, and any other
					// code opens the login dialog.
					if (code == -1)
					{
						//请求失败
						ShowFirstEnterGameTip();
					}
					else if (code == 10003)
					{
						//请绑定账号
						ShowBindingAccountTip();
					}
					else
					{
						ShowLoginDialog();
					}
				});
			}
			else
			{	
				// Auto-login sends the saved password string as stored, which is the GetMd5_16
				// value the dialogs saved.
				if (GameData.isAutoLogin)
				{
					//自动登陆
					Interface.LoginAccount(UserAllInfo.allInfo.account, 
						UserAllInfo.allInfo.password, 
						delegate(int code) {
						// A code not listed here changes no panel, so the loading dialog stays on
						// screen.
						switch (code)
						{
						case -1:
							ShowNoConnectTip();
							break;
						case 10003:
							//成功
							instance.SetLoginInfo();
							// Credentials are saved before handing over to the client login.
							Client.ClientLogin.instance.Login();
							break;
						case 10010:
							//账号错误
							ShowLoginDialog();
							break;
						case 10011:
							//密码错误
							ShowLoginDialog();
							break;
						case 10019:
							ShowBlockTip();
							break;
						}
					});
				}
				else
				{
					//账号登陆
					ShowLoginDialog();
				}
			}
		}
		
		/// <summary>
		/// 退出登陆
		/// </summary>
		public void Logout()
		{
			// Auto-login is switched off and saved first. When the scene reloads, LoadLoginInfo
			// then reads false and TryLogin shows the login dialog for the saved account instead
			// of logging back in.
			GameData.isAutoLogin = false;
			CommonUtil.SetDataBool("UserAllDataAutoLogin", GameData.isAutoLogin);
			
			//关闭全部对话框
			DialogRootController.instance.Clear();
			//关闭全部菜单
			MenuRootController.instance.Clear();
			//清理游戏数据
			GameData.Clear();
			
			//停止所有的动画
			iTween.Stop();
			// After tweens are stopped, every GameObject that FindObjectsOfType returns is
			// destroyed immediately, this controller's own object included, before scene 0 is
			// loaded fresh.
			foreach (GameObject obj in GameObject.FindObjectsOfType(typeof(GameObject)))
			{
				DestroyImmediate(obj);
			}
			
			// Clears the guard that RepeatLogin checks.
			isRepeatLogin = false;
			
			Application.LoadLevel(0);
		}
		
		/// <summary>
		/// 账号被顶后再次重连
		/// </summary>
		public void RepeatLogin()
		{
			// Once the flag is set, further kick notifications do nothing until Logout clears it,
			// so the repeat-login dialog is shown only once.
			if (isRepeatLogin)
			{
				return;
			}
			
			if (DialogRootController.instance != null)
			{
				DialogRootController.instance.ShowDialog(DialogType.RepeatLoginDialog);
			}
			// The flag is set even when no DialogRootController exists, so later calls are ignored
			// either way.
			isRepeatLogin = true;
		}
		
		/// <summary>
		/// Hides the background and all twelve panels. ProgressBar is not touched here.
		/// </summary>
		public void SetAllDisable()
		{
			BackGround.SetActive(false);
			Loading.SetActive(false);
			NoConnectTip.SetActive(false);
			FirstEnterGameTip.SetActive(false);
			LoginDialog.SetActive(false);
			BindingAccountTip.SetActive(false);
			BindingDialog.SetActive(false);
			BindingSuccessDialog.SetActive(false);
			BindingCancelDialog.SetActive(false);
			RegistDialog.SetActive(false);
			RegistSuccessDialog.SetActive(false);
			ForgetPasswordDialog.SetActive(false);
			BlockTip.SetActive(false);
		}
		
		/// <summary>
		/// Shows the loading panel without the background. The progress bar is only switched on
		/// here, never off.
		/// </summary>
		public void ShowLoading(bool isShowBar)
		{
			SetAllDisable();
			Loading.SetActive(true);
			if (isShowBar)
			{
				ProgressBar.SetActive(true);
			}
		}
		
		/// <summary>
		/// Like each Show method after it, this hides everything and then turns on the background
		/// plus exactly one panel.
		/// </summary>
		public void ShowNoConnectTip()
		{
			SetAllDisable();
			BackGround.SetActive(true);
			NoConnectTip.SetActive(true);
		}
		
		public void ShowFirstEnterGameTip()
		{
			SetAllDisable();
			BackGround.SetActive(true);
			FirstEnterGameTip.SetActive(true);
		}
		
		public void ShowLoginDialog()
		{
			SetAllDisable();
			BackGround.SetActive(true);
			LoginDialog.SetActive(true);
		}
		
		public void ShowBindingDialog()
		{
			SetAllDisable();
			BackGround.SetActive(true);
			BindingDialog.SetActive(true);
		}
		
		public void ShowBindingSuccessDialog()
		{
			SetAllDisable();
			BackGround.SetActive(true);
			BindingSuccessDialog.SetActive(true);
		}
		
		public void ShowBindingCancelDialog()
		{
			SetAllDisable();
			BackGround.SetActive(true);
			BindingCancelDialog.SetActive(true);
		}
		
		public void ShowRegistDialog()
		{
			SetAllDisable();
			BackGround.SetActive(true);
			RegistDialog.SetActive(true);
		}
		
		public void ShowRegistSuccessDialog()
		{
			SetAllDisable();
			BackGround.SetActive(true);
			RegistSuccessDialog.SetActive(true);
		}
		
		public void ShowForgetPasswordDialog()
		{
			SetAllDisable();
			BackGround.SetActive(true);
			ForgetPasswordDialog.SetActive(true);
		}
		
		public void ShowBlockTip()
		{
			SetAllDisable();
			BackGround.SetActive(true);
			BlockTip.SetActive(true);
		}
		
		public void ShowBindingAccountTip()
		{
			SetAllDisable();
			BackGround.SetActive(true);
			BindingAccountTip.SetActive(true);
		}
	}
}
