/*
 * Enables restart for single-player level types and disables it for multiplayer ones, logging an
 * error for any other type. The state is set only on enable, so it follows the level selected at
 * that moment. A click restarts through PlayExeMessage.
 */
using UnityEngine;

namespace UI
{
    public class RestartButton : MonoBehaviour
    {
        public UIButton btnButton;


        public void OnEnable()
        {
            switch (GameData.selectedLevel.levelType)
            {
                case LevelType.Classic:
                case LevelType.Knockout:
                case LevelType.Fence:
                case LevelType.Guide:
                case LevelType.Competition:
                    {
                        btnButton.isEnabled = true;
                    }
                    break;
                case LevelType.MultiplayerClassic:
                case LevelType.MultiplayerKnockout:
                    {
                        btnButton.isEnabled = false;
                    }
                    break;
                default:
                    Debug.LogError("Level Type Error!");
                    break;
            }
        }

        public void OnClick()
        {
            PlayExeMessage.instance.RestartGame();
        }
    }

}
