/*
 * Fakes loading progress by advancing the slider in random steps, so it fills in roughly
 * GameData.timeOut seconds.
 */
using UnityEngine;

public class LoadRootProgressBarController : MonoBehaviour
{
    public UISlider Slider;

    private float progressTime;  //进度条加载总时间,模拟的
    private float nextMoveTime;  //随机一个移动时间
    private bool hasInit;        //是否初始化下次移动时间
    private float elapsedTime;   //时间累加

    // Use this for initialization
    void Start()
    {
        progressTime = GameData.timeOut;
        nextMoveTime = 0;
        hasInit = false;
        elapsedTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //初始化时间(保证不是每0.01秒都去移动)
        if (false == hasInit)
        {
            nextMoveTime = UnityEngine.Random.Range(0.5f, 1.5f);
            hasInit = true;
        }

        //累加时间
        elapsedTime += Time.deltaTime;

        //累加的时间大于随机下一次移动的时间,则移动一点进度条
        if (elapsedTime >= nextMoveTime)
        {
            elapsedTime = 0;
            // Each step adds its wait divided by the total; for example, a 1 s wait with timeOut
            // 10 adds 0.1. Frame time beyond nextMoveTime is dropped when elapsedTime resets.
            Slider.value += (nextMoveTime / progressTime);
            hasInit = false;
        }
    }
}
