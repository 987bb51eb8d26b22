/*
 * Mirrors the inverse of the music-paused flag in a toggle every frame. A click flips and saves
 * the flag and, when not playing, pauses or resumes the menu music to match.
 */
using UnityEngine;

public class MusicToggleButton : MonoBehaviour
{
    public UIToggle toggle;

    void Update()
    {
        toggle.value = !GameData.isMusicPaused;
    }

    void OnClick()
    {
        GameData.isMusicPaused = GameData.isMusicPaused ? false : true;
        CommonUtil.SetDataBool("isMusicPaused", GameData.isMusicPaused);
        if (!GameData.isStartToPlay)
        {
            if (GameData.isMusicPaused)
            {
                SoundManager.instance.PauseMenuBackGroundMusic();
            }
            else
            {
                SoundManager.instance.ResumeMenuBackGroundMusic();
            }
        }
    }
}
