/*
 * Scrolls one shared arrow material's texture vertically every frame. Init picks the forward or
 * reverse texture and Update picks the scroll direction, both from RaceObjects.ins.isReverse.
 */
using UnityEngine;

public class ArrowOnWallManager: MonoBehaviour
{
    public static ArrowOnWallManager ins;

    public float AnimationSpeed = 1f;
    public Material mat;
    public Texture forward, reverse;

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        ins = null;
    }

    public void Init()
    {
        if (RaceObjects.ins.isReverse)
        {
            mat.SetTexture("_MainTex", reverse);
            Debug.Log("set arrow as reverse");
        }
        else
        {
            mat.SetTexture("_MainTex", forward);
            Debug.Log("set arrow as forward");
        }
    }

    float offset;
    void Update()
    {
        if (RaceObjects.ins==null)
            return;
        // Each frame moves the offset by AnimationSpeed times 0.01, so the scrolling speed follows
        // the frame rate.
        if (RaceObjects.ins.isReverse)
            offset -= AnimationSpeed * 0.01f;
        else
            offset += AnimationSpeed * 0.01f;
        mat.mainTextureOffset = new Vector2
            (mat.mainTextureOffset.x, offset);
    }
}
