/*
 * Keeps a static registry of every instance alive between Awake and OnDestroy, so that ResumeCheck
 * can re-apply the effect mute setting to all their audio sources at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class IsEnableAudio : MonoBehaviour
{
    //我的想法是 用一个static变量来存储每个挂载了脚本的audio，当音效需要暂停或开启时，就可以遍历这些audio，来开关了

    static List<IsEnableAudio> enableAudios = new List<IsEnableAudio>();

    void OnEnable()
    {
        Check();
    }

    public static void ResumeCheck()
    {
        for (int i = 0; i < enableAudios.Count; i++)
        {
            if (enableAudios[i] != null)
                enableAudios[i].Check();
        }
    }

    /// <summary>
    /// The mute state mirrors GameData.isEffectPaused, so ResumeCheck must run after that flag
    /// changes.
    /// </summary>
    public void Check()
    {
        if (GameData.isEffectPaused)
        {
            audio.mute = true;
        }
        else
        {
            audio.mute = false;
        }
    }

    void Awake()
    {
        enableAudios.Add(this);
    }

    void OnDestroy()
    {
        enableAudios.Remove(this);
    }
}
