/*
 * Drives a circular dial for GameData.sensitivityValue. A press that raycasts onto this collider
 * sets the value from the touch angle, dragging keeps updating it, and release saves it. Any
 * change to the global value redraws the dial's rotation, fill and percent label on the next
 * frame.
 */
using UnityEngine;

public class SensitivityTurnButton : MonoBehaviour
{
    public Camera uiCamera;

    public UISprite spt;

    public UILabel label;

    public GameObject lightGO;

    /// <summary>
    /// Starts at -1 so the Update call from Start always redraws the dial.
    /// </summary>
    public float sensitivityValue = -1;

    private float percent = -1;

    private bool isDragging = false;

    private float distance = 0;

    private float lastAngle = 0;

    void Start()
    {
        Update();
    }

    void Update()
    {
        if (sensitivityValue != GameData.sensitivityValue)
        {
            sensitivityValue = GameData.sensitivityValue;
            OnValueChanage();
        }

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider == collider)
                {
                    Vector3 offset = hit.point - transform.position;
                    float angle = Vector3.Angle(Vector3.up, offset);

                    if (offset.x < 0)
                    {
                        // Angles run clockwise from straight up over 0 to 360, so a point due left
                        // of center gives 270, a value of 0.75.
                        angle = 360 - angle;
                    }
                    GameData.sensitivityValue = angle / 360f;

                    distance = hit.distance;
                    isDragging = true;
                    lastAngle = angle;
                }
            }
        }
        if (Input.GetMouseButton(0) && isDragging)
        {
            Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
            Vector3 p = ray.GetPoint(distance);
            Vector3 offset = p - transform.position;
            float angle = Vector3.Angle(Vector3.up, offset);

            if (offset.x < 0)
            {
                angle = 360 - angle;
            }

            // A jump of 180 degrees or more means the drag crossed the top. The value then clamps
            // to 360 when coming from above 180, and to 3.6 (one percent) otherwise, while
            // lastAngle stays put until the drag returns.
            if (Mathf.Abs(lastAngle - angle) >= 180)
            {
                if (lastAngle > 180)
                {
                    angle = 360;
                }
                else
                {
                    angle = 3.6f;
                }
            }
            else
            {
                lastAngle = angle;
            }

            GameData.sensitivityValue = angle / 360f;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
            RecordValue();
        }
    }

    public void OnValueChanage()
    {
        // The light turns by (1 - value) of a full circle, and by a full circle at 1 and above.
        lightGO.transform.rotation = Quaternion.Euler(0, 0, (sensitivityValue >= 1 ? 1 : 1 - sensitivityValue) * 360);
        spt.fillAmount = sensitivityValue;

        percent = spt.fillAmount * 100;
        label.text = (int)percent + "%";

    }

    public void RecordValue()
    {
        CommonUtil.SetDataFloat("sensitivityValue", GameData.sensitivityValue);
    }
}
