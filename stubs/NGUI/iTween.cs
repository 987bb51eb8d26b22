// Stand-in for the iTween tweening library: a tween is a component on its target that moves, turns or scales
// it (or counts a value, sending "onupdate") over the game clock, reaches the end value, then sends its
// "oncomplete" message by name to its "oncompletetarget" (the target by default). Not iTween's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Rotate, Scale, Value, Punch, Shake }

    static readonly List<iTween> running = new List<iTween>();

    Kind kind;
    Hashtable args;
    float elapsed, duration, delay;
    Vector3 from, to;
    float valueFrom, valueTo;
    bool valueIsInt, unscaled, done;
    string tweenName;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        // An odd trailing argument is dropped without a word here, whereas iTween's own Hash logs
        // an error for an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
    /// <summary>
    /// Punch and shake leave the scale unchanged for the tween's time and then complete, unlike
    /// iTween, which jolts the scale and brings it back.
    /// </summary>
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch); }
    public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }

    /// <summary>Stops every running tween.</summary>
    public static void Stop() { foreach (iTween t in running.ToArray()) t.Finish(false); }
    public static void StopByName(string name) { foreach (iTween t in running.Where(t => t.tweenName == name).ToArray()) t.Finish(false); }

    static float F(object o) { return Convert.ToSingle(o); }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        var t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.duration = args.ContainsKey("time") ? F(args["time"]) : 1;
        t.delay = args.ContainsKey("delay") ? F(args["delay"]) : 0;
        t.unscaled = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        t.tweenName = args["name"] as string;
        bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
        Transform tr = target.transform;
        switch (kind)
        {
            case Kind.Move:
                t.from = local ? tr.localPosition : tr.position;
                t.to = Target(args, t.from, "position");
                break;
            case Kind.Rotate:
                // Rotation always lerps local Euler angles and ignores "islocal", whereas iTween's
                // RotateTo works in world space unless "islocal" is set.
                t.from = tr.localEulerAngles;
                t.to = Target(args, t.from, "rotation");
                break;
            case Kind.Scale:
                t.from = tr.localScale;
                t.to = Target(args, t.from, "scale");
                break;
            case Kind.Value:
                t.valueIsInt = args["from"] is int;
                t.valueFrom = F(args["from"]);
                t.valueTo = F(args["to"]);
                break;
            default:
                t.from = t.to = tr.localScale;
                break;
        }
        args["islocal"] = local;
        running.Add(t);
    }

    static Vector3 Target(Hashtable args, Vector3 start, string vectorKey)
    {
        Vector3 v = args.ContainsKey(vectorKey) ? (Vector3)args[vectorKey] : start;
        if (args.ContainsKey("x")) v.x = F(args["x"]);
        if (args.ContainsKey("y")) v.y = F(args["y"]);
        if (args.ContainsKey("z")) v.z = F(args["z"]);
        return v;
    }

    void Update()
    {
        if (done) return;
        elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        // Progress is linear and "easetype" and "looptype" are ignored, whereas iTween eases by
        // default and can loop.
        float p = duration <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / duration);
        if (elapsed < delay) return;
        Apply(p);
        if (p >= 1) Finish(true);
    }

    void Apply(float p)
    {
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
                if ((bool)args["islocal"]) tr.localPosition = Vector3.Lerp(from, to, p); else tr.position = Vector3.Lerp(from, to, p);
                break;
            case Kind.Rotate:
                tr.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, p));
                break;
            case Kind.Scale:
                tr.localScale = Vector3.Lerp(from, to, p);
                break;
            case Kind.Value:
                float v = Mathf.Lerp(valueFrom, valueTo, p);
                if (args["onupdate"] is string update)
                    Target("onupdatetarget").SendMessage(update, valueIsInt ? (object)(int)Math.Round(v) : v);
                break;
            default:
                tr.localScale = from;
                break;
        }
    }

    GameObject Target(string key) { return args[key] as GameObject ?? gameObject; }

    void Finish(bool complete)
    {
        done = true;
        running.Remove(this);
        Destroy(this);
        if (complete && args["oncomplete"] is string message)
            Target("oncompletetarget").SendMessage(message, args["oncompleteparams"]);
    }

    void OnDestroy() { running.Remove(this); }
}
