using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the menu scene's dialogs as a stack: the top one is the current dialog. Each dialog is an
/// object under this root, registered in dialogs by its DialogType; showing it activates that object.
/// </summary>
public class DialogRootController : MonoBehaviour
{
    public static DialogRootController instance;

    /// <summary>
    /// The dialog objects, indexed by DialogType.
    /// </summary>
    public GameObject[] dialogs;

    private List<DialogType> dialogStack = new List<DialogType>();

    void Awake()
    {
        instance = this;
    }

    public void ShowDialog(DialogType type)
    {
        dialogStack.Remove(type);
        dialogStack.Add(type);
        GameData.isShowDialog = true;
        GameObject dialog = DialogObject(type);
        if (dialog != null)
        {
            // Showing a dialog again runs its OnEnable again.
            dialog.SetActive(false);
            dialog.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the current dialog; the one below it becomes current.
    /// </summary>
    public void CloseDialog()
    {
        if (dialogStack.Count == 0)
            return;
        DialogType type = dialogStack[dialogStack.Count - 1];
        dialogStack.RemoveAt(dialogStack.Count - 1);
        GameData.isShowDialog = dialogStack.Count > 0;
        GameObject dialog = DialogObject(type);
        if (dialog != null)
            dialog.SetActive(false);
    }

    /// <summary>
    /// The current dialog; with none shown, a value that is no DialogType.
    /// </summary>
    public DialogType CurrentType()
    {
        return dialogStack.Count > 0 ? dialogStack[dialogStack.Count - 1] : (DialogType)(-1);
    }

    public void Clear()
    {
        while (dialogStack.Count > 0)
            CloseDialog();
    }

    private GameObject DialogObject(DialogType type)
    {
        return dialogs[(int)type];
    }
}
