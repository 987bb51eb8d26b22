/*
 * Holds a right turn while pressed, closing the guide first in the guide scene. Release or
 * disabling the button ends the turn, so hiding it mid-press never leaves the turn held.
 */
using UnityEngine;

public class TurnRightButton : MonoBehaviour
{
    void OnDisable()
    {
        PlayExeMessage.instance.EndTurnRight();
    }

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (GameData.isInGuideScene)
            {
                GuideExeMessage.instance.CloseGuide();
            }

            PlayExeMessage.instance.StartTurnRight();
        }
        else
        {
            PlayExeMessage.instance.EndTurnRight();
        }
    }
}
