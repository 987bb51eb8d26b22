/*
 * Forwards a click to PlayExeMessage to reset the game.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour
{
    public void OnClick()
    {
        PlayExeMessage.instance.ResetGame();
    }
}
