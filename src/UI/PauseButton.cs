/*
 * Forwards a click to PlayExeMessage to pause the game.
 */
using UnityEngine;

namespace UI
{
    public class PauseButton : MonoBehaviour
    {
        public void OnClick()
        {
            PlayExeMessage.instance.PauseGame();
        }
    }

}
