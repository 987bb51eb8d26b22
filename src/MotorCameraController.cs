using UnityEngine;

/// <summary>
/// The game's camera: in the menus it shows the 3D motor inside the promo dialog; in a race
/// (GameStaticData.motorCamera) it stands at the countdown places at the start and can change its view.
/// </summary>
public class MotorCameraController : MonoBehaviour
{
    public static MotorCameraController instance;

    public GameObject promoCamera;

    /// <summary>The race view: 0 behind the bike, 1 further back.</summary>
    public int view;

    void Awake()
    {
        instance = this;
        GameStaticData.motorCamera = this;
    }

    public void SetCountDownCameraPos(Transform pos)
    {
        transform.position = pos.position;
    }

    public void ChangeCamera()
    {
        view = (view + 1) % 2;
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
