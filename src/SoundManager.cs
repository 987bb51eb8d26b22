/*
 * Effect clips go through PlayEffect, which uses PlayOneShot on the one shared effect source so
 * clips can overlap, and stays silent while GameData.isEffectPaused is set. Start begins the menu
 * music unless GameData.isMusicPaused is set. This class only pauses or stops gameMusic; nothing
 * here starts it.
 */
using UnityEngine;

/// <summary>
/// Plays the menu music and the named sound effects, honouring the music and effect settings.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioSource menuMusic;
    public AudioSource gameMusic;
    public AudioSource effect;

    public AudioClip buttonClick;
    public AudioClip buySuccess;
    public AudioClip elimination;
    public AudioClip expUp;
    public AudioClip gameWin;
    public AudioClip getItem;
    public AudioClip upGrade;

    void Awake()
    {
        // If more than one SoundManager wakes, the last one to wake is the one that instance
        // points to.
        instance = this;
    }

    void Start()
    {
        ResumeMenuBackGroundMusic();
    }

    public void PauseMenuBackGroundMusic()
    {
        menuMusic.Pause();
    }

    public void ResumeMenuBackGroundMusic()
    {
        if (!GameData.isMusicPaused)
            menuMusic.Play();
    }

    public void StopGameBackGroundMusic()
    {
        gameMusic.Stop();
    }

    public void PlayButtonClickEffect() { PlayEffect(buttonClick); }
    public void PlayBuySuccess() { PlayEffect(buySuccess); }
    public void PlayElimination() { PlayEffect(elimination); }
    public void PlayExpUp() { PlayEffect(expUp); }
    public void PlayGameWin() { PlayEffect(gameWin); }
    public void PlayGetItem() { PlayEffect(getItem); }
    public void PlayUpGrade() { PlayEffect(upGrade); }

    private void PlayEffect(AudioClip clip)
    {
        // PlayOneShot leaves clips that are already playing on this source running.
        if (!GameData.isEffectPaused)
            effect.PlayOneShot(clip);
    }
}
