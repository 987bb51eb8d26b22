/*
 * Plays a card-flip prize reveal as a chain of half-second iTween steps, each started by the
 * previous step's oncomplete callback. StartLottery turns the object edge-on, ChangeBG swaps the
 * faces and finishes the turn, then MoveCenter, ChangeBack, ChangeForward and MoveBack slide it
 * over, flip it back and return it. The whole sequence takes six steps of 0.5 s, so 3 s. It ends
 * by sending AnimationFinished to ResetTagert. Start must run before StartLottery, because
 * MoveBack returns to the x position that Start records.
 */
using UnityEngine;

public class ItemLotteryAnimation : MonoBehaviour
{
	public UIPanel fatherUIPanel;
	public GameObject PrizeBG;
	public GameObject Prize;
	public GameObject ResetTagert;
	/// <summary>
	/// Local x recorded in Start; MoveBack slides the object back to this value.
	/// </summary>
	private float originPositonX;
	
	void Start ()
	{
		originPositonX = transform.localPosition.x;
		// Begins with the Prize face shown and PrizeBG hidden; ChangeBG and ChangeForward swap
		// these two faces.
		PrizeBG.SetActive(false);
		Prize.SetActive(true);
	}
	
	/// <summary>
	/// 开始翻转动画
	/// </summary>
	public void StartLottery()
	{
		// Turning to 90 degrees on local y leaves the card edge-on. iTween sends the oncomplete
		// message to this same GameObject, which is why the private ChangeBG can be called by
		// name.
		iTween.RotateTo(gameObject, iTween.Hash("y", 90.0f, "islocal", true, "time", 0.5f, "oncomplete", "ChangeBG"));
	}
	
	/// <summary>
	/// 改变为战利品图片，继续转
	/// </summary>
	private void ChangeBG()
	{
		// The faces are swapped while the card is edge-on, so the switch is not visible before the
		// turn continues to 180.
		PrizeBG.SetActive(true);
		Prize.SetActive(false);
		iTween.RotateTo(gameObject, iTween.Hash("y", 180.0f, "islocal", true, "time", 0.5f, "oncomplete", "MoveCenter"));
	}
	
	/// <summary>
	/// 旋转完毕以后向屏幕中心移动
	/// </summary>
	private void MoveCenter()
	{
		// Target x is half the panel's view width minus 105. For example, a view width of 800
		// gives 800 / 2 - 105 = 295 in local units.
		iTween.MoveTo(gameObject, iTween.Hash("x", (fatherUIPanel.GetViewSize().x / 2.0f - 105.0f), 
		                                      "islocal", true, 
		                                      "time", 0.5f, 
		                                      "oncomplete", "ChangeBack"));
	}
	
	/// <summary>
	/// 准备还原
	/// </summary>
	private void ChangeBack()
	{
		iTween.RotateTo(gameObject, iTween.Hash("y", 90.0f, "islocal", true, "time", 0.5f, "oncomplete", "ChangeForward"));
	}
	
	/// <summary>
	/// 将图片返回原状
	/// </summary>
	private void ChangeForward()
	{
		// Faces are swapped back at the 90-degree edge-on point, mirroring ChangeBG, before the
		// card turns to 0.
		PrizeBG.SetActive(false);
		Prize.SetActive(true);
		iTween.RotateTo(gameObject, iTween.Hash("y", 0.0f, "islocal", true, "time", 0.5f, "oncomplete", "MoveBack"));
	}
	
	/// <summary>
	/// 向原位置下滑
	/// </summary>
	private void MoveBack()
	{
		// Unlike the earlier steps, the completion message goes to ResetTagert instead of this
		// object, so that object needs an AnimationFinished method.
		iTween.MoveTo(gameObject, iTween.Hash("x", originPositonX, 
		                                      "islocal", true, 
		                                      "time", 0.5f, 
		                                      "oncompletetarget", ResetTagert, 
		                                      "oncomplete", "AnimationFinished"));
	}
}
