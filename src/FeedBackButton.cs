/*
 * Starts the Umeng feedback flow when clicked.
 */
using UnityEngine;

public class FeedBackButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnClick()
	{
		Umeng.Analytics.FeedBackStart();
	}
}
