/*
 * Opens the BigSpree dialog through DialogRootController when this object is clicked.
 */
using UnityEngine;

public class BigSpreeButton : MonoBehaviour
{
    public void OnClick()
    {
        DialogRootController.instance.ShowDialog(DialogType.BigSpree);
    }
}
