/*
 * Clicking this button runs an empty handler and changes nothing.
 */
using UnityEngine;

namespace UI
{
    public class ActivityRewardReceiveButton : MonoBehaviour
    {
        void OnClick()
        {
        }
    }
}
