// Stand-in for the NGUI widget library: widgets hold the values the scripts set and read; nothing is drawn.
// A click is the "OnClick" message and a press "OnPress(bool)", sent by name to the widget's object as NGUI's
// UICamera does (UICamera.Click / Press below). Not NGUI's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
        public void Set(float relative, float absolute) { this.relative = relative; this.absolute = (int)absolute; }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
        leftAnchor.Set(0, left);
        bottomAnchor.Set(0, bottom);
        rightAnchor.Set(1, right);
        topAnchor.Set(1, top);
    }
    public void UpdateAnchors() { }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1;
}

public class UIPanel : UIRect
{
    public Vector2 GetViewSize() { return new Vector2(960, 640); }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    string current = "";
    public string value
    {
        get { return current; }
        set { current = value ?? ""; if (label != null) label.text = current; }
    }
}

/// <summary>A call wired to a widget in the editor (a button's On Click list).</summary>
public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

public class UIButton : MonoBehaviour
{
    public string normalSprite = "";
    public bool isEnabled = true;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
    public void Reposition() { repositionNow = false; }
}

public class UITable : UIGrid { }

/// <summary>NGUI's grid that lays out its children as the scroll view moves.</summary>
public class UIBetterGrid : UIGrid
{
    public void SortBasedOnScrollMovement() { Reposition(); }
}

public class UICamera : MonoBehaviour
{
    /// <summary>A tap on the widget's object: NGUI sends "OnClick" by name; a hidden object or a disabled button gets none.</summary>
    public static void Click(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (go.activeInHierarchy && (button == null || button.isEnabled)) go.SendMessage("OnClick");
    }
    /// <summary>A press or release on the widget's object: NGUI sends "OnPress(bool)" by name.</summary>
    public static void Press(GameObject go, bool pressed) { go.SendMessage("OnPress", pressed); }
}

public static class NGUITools
{
    /// <summary>A new object under <paramref name="parent"/>: a copy of the prefab, or empty.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab = null)
    {
        GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
        if (prefab != null) go.name = prefab.name;
        go.transform.parent = parent != null ? parent.transform : null;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.layer = parent != null ? parent.layer : 0;
        return go;
    }

    public static AudioSource PlaySound(AudioClip clip)
    {
        AudioSource source = Object.FindObjectsOfType<AudioSource>().FirstOrDefault();
        if (source != null && clip != null) source.PlayOneShot(clip);
        return source;
    }
}
