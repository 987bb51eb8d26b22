using UnityEngine;

/// <summary>
/// On the menu scene: isLoadUIFinished is true once the menus have started.
/// </summary>
public class MenuUIManager : MonoBehaviour
{
    public static bool isLoadUIFinished;

    void Start()
    {
        isLoadUIFinished = true;
    }

    void OnDestroy()
    {
        isLoadUIFinished = false;
    }
}
