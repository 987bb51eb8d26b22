/*
 * Opens the ValueSpree dialog on click.
 */
using UnityEngine;

public class ValueSpreeButton : MonoBehaviour
{
    public void OnClick()
    {
        DialogRootController.instance.ShowDialog(DialogType.ValueSpree);
    }
}
