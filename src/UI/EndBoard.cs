/*
 * Shows the final rank when the end board appears, then leaves the race after three seconds or on
 * click, whichever comes first. OverGame picks the next screen by level type: the guide finish
 * step, the over menu, the competition end menu or the multiplayer rank menu. Other level types do
 * nothing.
 */
using UnityEngine;

namespace UI {
    public class EndBoard : MonoBehaviour {
	    public UISprite sprRank;
	    void OnEnable()
	    {
	       sprRank.transform.localScale = Vector3.one;
		    sprRank.spriteName = UIInfo.GetRankSpriteName(GameData.selectedLevel.OverRank);

		    iTween.ShakeScale(sprRank.gameObject, iTween.Hash("x", 3f, "y", 3f, "time", 0.2f, "ignoretimescale", true));

		    SoundManager.instance.PlayElimination();

            // Cancelling first keeps re-enabling from stacking several pending OverGame calls.
            if (IsInvoking("OverGame"))
            {
                CancelInvoke("OverGame");
            }

            Invoke("OverGame", 3f);
	    }

        void OnClick()
	    {
            // Cancelling the timer stops OverGame from running a second time after a click.
            if (IsInvoking("OverGame"))
            {
                CancelInvoke("OverGame");
            }

		    OverGame();
	    }

	    public void OverGame()
	    {
		    switch (GameData.selectedLevel.levelType) {
				    case LevelType.Guide:
					    GuideExeMessage.instance.ShowGuide (GuideType.FINISH);
                        break;
				    case LevelType.Classic:
				    case LevelType.Knockout:
				    case LevelType.Fence:
					    SoundManager.instance.StopGameBackGroundMusic();
					    MenuRootController.instance.ShowMenu (MenuType.OVER);
					    break;
				    case LevelType.Competition:
					    SoundManager.instance.StopGameBackGroundMusic();
					    MenuRootController.instance.ShowMenu (MenuType.END_COMP);
					    break;
				    case LevelType.MultiplayerClassic:
				    case LevelType.MultiplayerKnockout:
					    MenuRootController.instance.ShowMenu (MenuType.MUITYPLAY_RANK);
					    break;
            }

	    }
    }
}
