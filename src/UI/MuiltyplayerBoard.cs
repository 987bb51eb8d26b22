/*
 * Shows how many players are online while the multiplayer board is enabled, refreshing every
 * second and stopping with a no-connection dialog when the network drops.
 */
using UnityEngine;

namespace UI {
    public class MuiltyplayerBoard : MonoBehaviour {
	    public static MuiltyplayerBoard instance;
	    public UILabel NowPlayerCount;
	    public LevelData levelData;

	    void Awake()
	    {
		    instance = this;
	    }

	    void OnEnable()
	    {
		    // Clears the shared level data's update flag and record time each time the board
		    // opens.
		    levelData.isNeedUpdate = false;
		    levelData.recordTime = 0;
		    InvokeRepeating("getNowPlayerCount", 1f, 1f);
		    getNowPlayerCount();
	    }

	    void OnDisable()
	    {
		    CancelInvoke("getNowPlayerCount");
	    }

	    void getNowPlayerCount()
	    {
		    if (Interface.isNetworkConnected ())
		    {
			    NowPlayerCount.text = "[8E8E8E]您正与 [46A3FF]" + MuiltyplayerController.instance.GetCurrentPlayerCount() + "[-] 位赛车手在线游戏[-]";
		    } else {
			    DialogRootController.instance.ShowDialog (DialogType.NoConnection);
			    CancelInvoke ("getNowPlayerCount");
		    }
		    }
	    }
}
