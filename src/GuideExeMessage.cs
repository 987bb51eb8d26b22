using UnityEngine;

/// <summary>
/// Shows the step of the beginner's guide: one panel per GuideType in guides, the others hidden.
/// </summary>
public class GuideExeMessage : MonoBehaviour
{
    public static GuideExeMessage instance;

    public GameObject[] guides;

    void Awake()
    {
        instance = this;
    }

    public void ShowGuide(GuideType type)
    {
        for (int i = 0; i < guides.Length; i++)
        {
            guides[i].SetActive(i == (int)type);
        }
        GameData.isShowMenuGuide = true;
    }

    public void CloseGuide()
    {
        foreach (GameObject guide in guides)
        {
            guide.SetActive(false);
        }
        GameData.isShowMenuGuide = false;
    }
}
