/*
 * Forwards a click to PlayExeMessage to load the next level.
 */
using UnityEngine;

namespace UI
{
    public class NextLevelButton : MonoBehaviour
    {

        public void OnClick()
        {
            PlayExeMessage.instance.NextLevel();
        }
    }
}
