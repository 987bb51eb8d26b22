/*
 * Starts the speed boost on click, closing the guide first in the guide scene, and ends the boost
 * whenever the button is disabled.
 */
using UnityEngine;

public class NitrogenButton : MonoBehaviour
{
    void OnDisable()
    {
        PlayExeMessage.instance.EndSpeedMotor();
    }

    public void OnClick()
    {
        if (GameData.isInGuideScene)
        {
            GuideExeMessage.instance.CloseGuide();
        }

        PlayExeMessage.instance.UseSpeedMotor();
    }


}
