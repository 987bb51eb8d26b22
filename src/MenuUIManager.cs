using UnityEngine;

/// <summary>
/// The menu scene's start-up: gives the screens that are only reached through their static instance that instance
/// (their Init), opens the main menu and marks the menus as loaded (isLoadUIFinished).
/// </summary>
public class MenuUIManager : MonoBehaviour
{
    public static bool isLoadUIFinished;

    public DiamondBuyQueue diamondBuyQueue;
    public StoreBoardController storeBoard;
    public UI.StartBoard startBoard;
    public PropSelectedInfo propSelectedInfo;
    public RandomProp randomProp;
    public AllMissionsController allMissions;

    void Awake()
    {
        diamondBuyQueue.Init();
        storeBoard.Init();
        startBoard.Init();
        propSelectedInfo.Init();
        randomProp.Init();
        allMissions.Init();
    }

    void Start()
    {
        MenuRootController.instance.ShowMenu(MenuType.MAIN);
        isLoadUIFinished = true;
    }

    void OnDestroy()
    {
        isLoadUIFinished = false;
    }
}
