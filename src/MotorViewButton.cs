/*
 * Tracks the mouse's horizontal drag direction every frame. When a press on this object is
 * released, a leftward move steps the motor showcase to the next model and a rightward move to the
 * previous one. A click opens the motor view menu.
 */
using UnityEngine;


public class MotorViewButton : MonoBehaviour
{

    public MotorShowController showController;

    public MenuRootController rootController;

    void Start()
    {
  
    }

    private bool isLeft;

    private bool isRight;

    private Vector2 first = Vector2.zero;

    private Vector2 second = Vector2.zero;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            first = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        if (Input.GetMouseButton(0))
        {
            second = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            if (second.x < first.x)
            {
                isLeft = true;
                isRight = false;
            }
            else if (second.x > first.x)
            {
                isLeft = false;
                isRight = true;
            }
            else
            {
                isLeft = false;
                isRight = false;
            }

            // first is replaced every frame, so the direction reflects only the last frame's
            // movement, and holding still clears both flags.
            first = second;
        }
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
        }
        else
        {
            if (isLeft)
            {
                showController.ShowNext();
            }
            else if (isRight)
            {
                showController.ShowPre();
            }
        }
    }
    void OnClick()
    {
        GameData.isFromMotorView = true;
        rootController.ShowMenu(MenuType.MOTOR_VIEW);
    }
}
