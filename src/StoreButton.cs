/*
 * Calls StoreBoardController.ShowSpree on click.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour
{
    void OnClick()
    {
        StoreBoardController.instance.ShowSpree();
    }
}
