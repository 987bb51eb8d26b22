/*
 * Sizes each leaderboard row to the width of the object tagged CompetitionListContent when the row
 * starts.
 */
using UnityEngine;

public class CompetitionListItem : MonoBehaviour {
    public UILabel pos;
    public UILabel labName;
    public UILabel motor;
    public UILabel time;
    public UISprite background;

	// Use this for initialization
	void Start () {
        GameObject grid = GameObject.FindGameObjectWithTag("CompetitionListContent");
        GetComponent<UIWidget>().width = grid.GetComponent<UIWidget>().width;

	}
}
