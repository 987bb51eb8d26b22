/*
 * Once the first spree is bought, hides this button in the store menu; in other menus it hides the
 * linked list item and resets the scroll view. Clicking opens the first-spree dialog.
 */
using UnityEngine;

public class FirstSpreeButton : MonoBehaviour
{
	public GameObject FirstSpreeItem;

	public UIScrollView scrollview;

	private void Update()
	{
		if (GameData.hasBuyFirstSpree)
		{
			if (MenuRootController.instance.currentType() == MenuType.STORE)
			{
				gameObject.SetActive(false);
			}
			else if (FirstSpreeItem != null && scrollview != null)
			{
				FirstSpreeItem.SetActive(false);
				scrollview.ResetPosition();
			}
		}
	}

	public void OnClick()
	{
		DialogRootController.instance.ShowDialog(DialogType.FirstSpree);
	}
}
