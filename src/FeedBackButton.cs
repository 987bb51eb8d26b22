using System.Runtime.CompilerServices;
using Umeng;
using UnityEngine;

public class FeedBackButton : MonoBehaviour
{
	public FeedBackButton()
	{
	}

	private void Start()
	{
	}

	private void OnClick()
	{
		Umeng.Analytics.FeedBackStart();
	}
}
