/*
 * Holds references to a ranked reward block's heading label and its item grid.
 */
using UnityEngine;

public class ChildContent : MonoBehaviour {
    public UILabel top;
    public GameObject childGrid;
}
