using UnityEngine;

/// <summary>
/// The dots under the garage carousel, one per shown motor; the selected motor's dot is lit.
/// </summary>
public class MotorIndexPoints : MonoBehaviour
{
    public static MotorIndexPoints instance;

    public UISprite[] points;

    public string pointSprite = "Point";
    public string selectedPointSprite = "Point_Selected";

    void Awake()
    {
        instance = this;
    }

    public void resetPoints()
    {
        for (int i = 0; i < points.Length; i++)
        {
            points[i].gameObject.SetActive(i < MotorShowController.instance.Motors.Length);
        }
        updateSelectedPoints();
    }

    public void updateSelectedPoints()
    {
        for (int i = 0; i < points.Length; i++)
        {
            points[i].spriteName = i == UserAllInfo.allInfo.motorShowIndex ? selectedPointSprite : pointSprite;
        }
    }
}
