using UnityEngine;

/// <summary>
/// The camera that shows the 3D motor inside the promo dialog.
/// </summary>
public class MotorCameraController : MonoBehaviour
{
    public static MotorCameraController instance;

    public GameObject promoCamera;

    void Awake()
    {
        instance = this;
    }

    public void ShowMotorPromo()
    {
        promoCamera.SetActive(true);
    }

    public void HideMotorPromo()
    {
        promoCamera.SetActive(false);
    }
}
