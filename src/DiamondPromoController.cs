/*
 * Enables the promotion toggle and its hot marker when GameData.ServerConfigs[2] is 1 and disables
 * both otherwise; a click while that config is 0 shows a coming-soon dialog.
 */
using UnityEngine;

public class DiamondPromoController : MonoBehaviour {
	public UIToggle DiamondPromoToggle;
    public GameObject Hot;

    private void Awake()
    {
        if (GameData.ServerConfigs[2] == 1)//0:off;1:on
        {
            DiamondPromoToggle.enabled = true;
            Hot.SetActive(true);
        }
        else
        {
            DiamondPromoToggle.enabled = false;
            Hot.SetActive(false);
        }
    }
	
	/// <summary>
	/// A config value other than 0 or 1 leaves the toggle disabled in Awake and shows no dialog
	/// here.
	/// </summary>
	private void OnClick(){
		if(GameData.ServerConfigs[2] == 0)//0:off;1:on
        {
            DialogRootController.instance.ShowDialog(DialogType.DiamondPromoComingSoon);
        }
	}
}
