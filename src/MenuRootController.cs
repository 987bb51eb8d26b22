using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the menu scene's screens as a stack: the top one is the current menu and the only one shown.
/// Each menu is an object under this root, registered in menus by its MenuType.
/// </summary>
public class MenuRootController : MonoBehaviour
{
    public static MenuRootController instance;

    /// <summary>
    /// The menu objects, indexed by MenuType.
    /// </summary>
    public GameObject[] menus;

    /// <summary>
    /// Covers the menus while an animation plays, so that nothing below can be clicked.
    /// </summary>
    public GameObject unClickLayer;

    /// <summary>
    /// The boards over the menus (the top board, the start board): they read the current menu and the chosen motor
    /// when enabled, so they are enabled again whenever either changes.
    /// </summary>
    public GameObject[] boards;

    private List<MenuType> menuStack = new List<MenuType>();

    void Awake()
    {
        instance = this;
        unClickLayer.SetActive(false);
    }

    public void ShowMenu(MenuType type)
    {
        if (menuStack.Count > 0)
            SetMenuActive(currentType(), false);
        menuStack.Remove(type);
        menuStack.Add(type);
        SetMenuActive(type, true);
    }

    /// <summary>
    /// Closes the current menu and shows the one before it.
    /// </summary>
    public void BackMenu()
    {
        if (menuStack.Count < 2)
            return;
        SetMenuActive(currentType(), false);
        menuStack.RemoveAt(menuStack.Count - 1);
        SetMenuActive(currentType(), true);
    }

    /// <summary>
    /// Puts another menu in the current one's place (the race's two control boards).
    /// </summary>
    public void ChangeCurrentType(MenuType type)
    {
        if (menuStack.Count == 0)
        {
            ShowMenu(type);
            return;
        }
        SetMenuActive(currentType(), false);
        menuStack[menuStack.Count - 1] = type;
        SetMenuActive(type, true);
    }

    /// <summary>
    /// The current menu; with none shown, a value that is no MenuType.
    /// </summary>
    public MenuType currentType()
    {
        return menuStack.Count > 0 ? menuStack[menuStack.Count - 1] : (MenuType)(-1);
    }

    public bool ContainMenuType(MenuType type)
    {
        return menuStack.Contains(type);
    }

    public void SetClickLayer()
    {
        unClickLayer.SetActive(false);
    }

    public void SetUnClickLayer()
    {
        unClickLayer.SetActive(true);
    }

    public void Clear()
    {
        foreach (MenuType type in menuStack)
            SetMenuActive(type, false);
        menuStack.Clear();
        SetClickLayer();
    }

    private void SetMenuActive(MenuType type, bool active)
    {
        menus[(int)type].SetActive(active);
        if (active)
            UpdateBoards();
    }

    public void UpdateBoards()
    {
        foreach (GameObject board in boards)
        {
            board.SetActive(false);
            board.SetActive(true);
        }
    }
}
