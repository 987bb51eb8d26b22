/*
 * Fades the countdown and music sources toward silence while paused and back to full volume
 * otherwise. It plays one voice clip per countdown number during Ready and the start clip once the
 * race starts, then plays random background tracks back to back.
 */
using UnityEngine;

/// <summary>
/// 播放比赛中的音乐和音效
/// </summary>
public class MyRaceAudio : MonoBehaviour
{
    //开始比赛时的语音
    public AudioClip countDown1;
    public AudioClip countDown2;
    public AudioClip countDown3;
    public AudioClip start;

    ////背景音乐
    public AudioClip[] backgroundMusic;

    //当前计数
    private int nowCountDown;

    public AudioSource background;
    public AudioSource countDown;


    // Use this for initialization
    void Start()
    {
        // Starting at 4 makes a first count of 3, 2 or 1 differ and play; -1 later marks the start
        // clip as played.
        nowCountDown = 4;
    }




    // Update is called once per frame
    void Update()
    {
        //暂停时背景音乐和比赛音乐变小
        if (GameStaticData.pauseController.activatePause)
        {
            // A Lerp by 0.05 each frame covers 5% of the remaining gap, for example 1 to 0.95 to
            // 0.9025.
            countDown.volume = Mathf.Lerp(countDown.volume, 0, 0.05f);
            background.volume = Mathf.Lerp(background.volume, 0, 0.05f);
        }
        else
        {
            countDown.volume = Mathf.Lerp(countDown.volume, 1, 0.05f);
            background.volume = Mathf.Lerp(background.volume, 1, 0.05f);
        }


        //只在比赛开始时响一次start
        if (GameStaticData.myRaceManager.raceState == RaceState.Started && nowCountDown != -1)
        {
            nowCountDown = -1;
            countDown.PlayOneShot(start);
            Invoke("PlayBackgroundMusic", 0.3f);
        }
        else if (GameStaticData.myRaceManager.raceState == RaceState.Ready && nowCountDown != GameStaticData.myRaceManager.countDown
            && GameStaticData.myRaceManager.countDown != 0)
        {
            nowCountDown = GameStaticData.myRaceManager.countDown;
            switch (nowCountDown)
            {
                case 3: countDown.PlayOneShot(countDown3); break;
                case 2: countDown.PlayOneShot(countDown2); break;
                case 1: countDown.PlayOneShot(countDown1); break;
            }
        }

    }

    private void PlayBackgroundMusic()
    {
        // The integer Range excludes the upper bound, so any picked index is valid.
        // backgroundMusic needs at least one track.
        int track = UnityEngine.Random.Range(0, backgroundMusic.Length);
        background.clip = backgroundMusic[track];
        background.Play();
        //一首歌播完多缓一秒再开始播放背景音乐
        Invoke("PlayBackgroundMusic", backgroundMusic[track].length + 1);
    }
}
