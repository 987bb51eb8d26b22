/*
 * Forwards a click to PlayExeMessage to resume the game.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour
{
    public void OnClick()
    {
        PlayExeMessage.instance.ResumeGame();
    }
}
