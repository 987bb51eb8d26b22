/*
 * Logs an analytics event named after its level type, then starts the classic or knockout
 * multiplayer game; any other type only logs.
 */
using UnityEngine;

namespace UI
{
    public class MultiplayerModeButton : MonoBehaviour
    {
        public LevelType type;
		void OnClick()
		{
			GameAnalytics.EventAnaytics("Button_Click_Mode_"+ type.ToString());
			switch (type) {
			case LevelType.MultiplayerClassic:
				MuiltyplayerController.instance.StartClassicGame ();
				break;
			case LevelType.MultiplayerKnockout:
				MuiltyplayerController.instance.StartKnockoutGame ();
				break;
			}
		}
    }

}
