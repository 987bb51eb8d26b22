/*
 * Bridges the game to a native Android billing class: each call wraps that Java class in an
 * AndroidJavaClass inside a using block and invokes one static method on it, so the wrapper is
 * disposed right after the call. A purchase starts in DoBilling, which keeps the CostInfo and
 * shows a wait dialog. DoSuccess, DoFail or DoCancel later close that dialog and read the same
 * CostInfo, so DoBilling must have run first. Application pause, resume and quit are forwarded to
 * the native side, and several query methods feed menu buttons and labels.
 */
using UnityEngine;
using ChartboostSDK;

public class BillingManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake through InitManager; each Awake overwrites it, so the last BillingManager to
	/// wake is the one used.
	/// </summary>
	public static BillingManager instance;
	
	public bool isLogEnable;
	
	/// <summary>
	/// When true, no analytics are sent and no native purchase is made; DoBilling instead calls
	/// DoSuccess after one second.
	/// </summary>
	public bool isDebug;
	
	/// <summary>
	/// The item being paid for, stored by DoBilling and read by the three result handlers; it stays
	/// null until the first DoBilling.
	/// </summary>
	private CostInfo costInfo;

	private bool hasCacheMoreApps;
	

	void Awake(){
		InitManager ();
	}
	
	public void InitManager(){
		instance = this;
	
	}

	// Use this for initialization
	void Start () {
		SetLogEnable(isLogEnable);
	}
	/// <summary>
	/// Chartboost cache callback: marks the more-apps content as ready and, if the user is already
	/// waiting on the WaitingMoreApps dialog, replaces that dialog with the more-apps screen at the
	/// Motor_More location.
	/// </summary>
	private void didCacheMoreApps(CBLocation location){
		hasCacheMoreApps = true;
		if(DialogRootController.instance.CurrentType().Equals(DialogType.WaitingMoreApps)){
			DialogRootController.instance.CloseDialog();
			Chartboost.showMoreApps(CBLocation.locationFromName ("Motor_More"));
		}
	}
	
	private void didCloseMoreApps(CBLocation location){
		hasCacheMoreApps = false;
	}

	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
					jc1.CallStatic ("doPause");
			}
		} else {
			using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
					jc1.CallStatic ("doResume");
			}
		}
	}

	void OnApplicationQuit(){
		Destory ();
	}
	
	public void DoBilling(CostInfo costInfo){
		this.costInfo = costInfo;
		DialogRootController.instance.ShowDialog(DialogType.BuyWait);
		if(!isDebug){
			// Event names carry the cost value: a value of 6 gives Pay_6 here, then Pay_Success_6,
			// Pay_Fail_6 or Pay_Cancel_6 from the result handler.
			GameAnalytics.EventAnaytics("Pay_" + this.costInfo.value);
			using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
					jc1.CallStatic ("doBilling",this.costInfo.payCode);
			}
		}else{
			Invoke("DoSuccess",1);
		}
	}
	
	public void DoSuccess()
	{
		if(!isDebug){
			GameAnalytics.EventAnaytics("Pay_Success_" + costInfo.value);
			
		}
		DialogRootController.instance.CloseDialog();
		// Only success hands the purchase to CostInfo; failure and cancel both end on the BuyFail
		// dialog and grant nothing.
		costInfo.CostSuccess();
	}
	
	public void DoFail()
	{
		if(!isDebug){
			GameAnalytics.EventAnaytics("Pay_Fail_" + costInfo.value);
		}
		DialogRootController.instance.CloseDialog();
		DialogRootController.instance.ShowDialog(DialogType.BuyFail);
	}
	
	public void DoCancel()
	{
		if(!isDebug){
			GameAnalytics.EventAnaytics("Pay_Cancel_" + costInfo.value);
		}
		DialogRootController.instance.CloseDialog();
		DialogRootController.instance.ShowDialog(DialogType.BuyFail);
	}

	public void DoExit()
	{
		DialogRootController.instance.ShowDialog (DialogType.Exit);
	}

	public void ReviewGame(){
		Debug.Log("Billing ReviewGame");
	}

	public void MoreGame(){
		using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
			jc1.CallStatic ("moreGame");
		}
	}
	
	public void ShowAds(){
	
	}
	
	public void ExitGame(){
		using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
			jc1.CallStatic ("exitGame");
		}
	}
	
	
	public bool isMoreGame(){
		bool result = false;
		using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
			result = jc1.CallStatic<bool>("isMoreGame");
		}
		return result;
	}
	
	/// <summary>
	/// These two answers are fixed and not asked of the native side: review is always reported off,
	/// and exchange is always on.
	/// </summary>
	public bool isReviewGame(){
		bool result = false;
		result = false;
		return result;
	}
	
	public bool isExchangeSpree(){
		bool result = false;
		result = true;
		return result;
	}
	
	public bool isMuteGame(){
		bool ismute = false;
		using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
				ismute = jc1.CallStatic<bool>("isMuteGame");
		}
		return ismute;
	}

	public bool MuteGame(){
		bool ismute = true;
		using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
			ismute = jc1.CallStatic<bool>("muteGame");
		}
		return ismute;
	}

	/// <summary>
	/// The literal is only a fallback; it is replaced by whatever the native vesionCode call
	/// returns.
	/// </summary>
	public string VesionCode(){
		string result = "2.2.0";
		using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
			result = jc1.CallStatic<string>("vesionCode");
		}
		return result;
	}

	/// <summary>
	/// Same pattern as VesionCode: the built-in title is replaced by the native titleName result.
	/// </summary>
	public string TitleName(){
		string result = "全民暴力摩托";
		using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
			result = jc1.CallStatic<string>("titleName");
		}
		return result;
	}
	
	/// <summary>
	/// Called once from Start with the isLogEnable value set in the inspector.
	/// </summary>
	private void SetLogEnable(bool enable)
	{
		using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
			jc1.CallStatic ("setLogEnable",enable);
		}
	}
	
	private void Destory()
	{
		using (AndroidJavaClass jc1 = new AndroidJavaClass ("com.evlero.billing.BillingManager")) {
			jc1.CallStatic ("destroy");
		}
	}
	
	
}
