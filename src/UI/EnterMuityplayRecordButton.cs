/*
 * Stops in-game background music and opens the multiplayer record menu when clicked.
 */
using UnityEngine;

namespace UI {
    public class EnterMuityplayRecordButton : MonoBehaviour {

	    void OnClick()
	    {
		    SoundManager.instance.StopGameBackGroundMusic();
		    MenuRootController.instance.ShowMenu(MenuType.MUITYPLAY_RECORD);
	    }
    }
}
