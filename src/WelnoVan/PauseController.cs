using UnityEngine;

namespace WelnoVan
{
    /// <summary>
    /// Whether the race is paused (PlayExeMessage.PauseGame / ResumeGame); the race audio fades while it is.
    /// </summary>
    public class PauseController : MonoBehaviour
    {
        public bool activatePause;
    }
}
