/*
 * Publishes the assigned pause controller through GameStaticData.gameDestoryController when the
 * scene starts.
 */
using UnityEngine;

public class GameDestoryInstance : MonoBehaviour
{

    public WelnoVan.PauseController gameDestoryController;
    // Use this for initialization
    void Start()
    {
        GameStaticData.gameDestoryController = gameDestoryController;
    }
}
