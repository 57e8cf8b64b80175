// Stand-in for the LeanTween tweening plug-in: the static API the scripts call. Tweens really run over
// frames: a hidden driver object ("~LeanTween", kept across scene loads, made on first use) advances
// them in its Update with Time.deltaTime. A tween whose object is destroyed is dropped.
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    private static LeanTween driver;
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static int lastId;

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr d = Add(LTDescr.Kind.Value, gameObject, time);
        d.from = new Vector3(from, 0f, 0f);
        d.to = new Vector3(to, 0f, 0f);
        return d;
    }

    public static LTDescr value(GameObject gameObject, Vector2 from, Vector2 to, float time)
    {
        LTDescr d = Add(LTDescr.Kind.ValueVector2, gameObject, time);
        d.from = new Vector3(from.x, from.y, 0f);
        d.to = new Vector3(to.x, to.y, 0f);
        return d;
    }

    public static LTDescr value(GameObject gameObject, Vector3 from, Vector3 to, float time)
    {
        LTDescr d = Add(LTDescr.Kind.ValueVector3, gameObject, time);
        d.from = from;
        d.to = to;
        return d;
    }

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        LTDescr d = Add(LTDescr.Kind.ValueColor, gameObject, time);
        d.fromColor = from;
        d.toColor = to;
        return d;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return To(LTDescr.Kind.Move, gameObject, to, time); }
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return To(LTDescr.Kind.MoveLocal, gameObject, to, time); }
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return To(LTDescr.Kind.Scale, gameObject, to, time); }
    /// <summary>Turns to the given Euler angles, each axis the short way.</summary>
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) { return To(LTDescr.Kind.Rotate, gameObject, to, time); }
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) { return To(LTDescr.Kind.RotateLocal, gameObject, to, time); }

    /// <summary>Turns by add degrees about a world-space axis through the object (beyond 180° too).</summary>
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        LTDescr d = To(LTDescr.Kind.RotateAround, gameObject, new Vector3(add, 0f, 0f), time);
        d.axis = axis;
        return d;
    }

    /// <summary>Turns by add degrees about an axis in the object's local space.</summary>
    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        LTDescr d = To(LTDescr.Kind.RotateAroundLocal, gameObject, new Vector3(add, 0f, 0f), time);
        d.axis = axis;
        return d;
    }

    /// <summary>Stops every tween on the object, without their completion callbacks.</summary>
    public static void cancel(GameObject gameObject)
    {
        if (gameObject == null) return;
        Transform t = gameObject.transform;
        foreach (LTDescr d in tweens.ToArray())
            if (d.trans == t) Remove(d);
    }

    public static void cancel(int uniqueId)
    {
        foreach (LTDescr d in tweens.ToArray())
            if (d.id == uniqueId) Remove(d);
    }

    public static void cancel(GameObject gameObject, int uniqueId) { cancel(uniqueId); }

    public static void cancelAll()
    {
        foreach (LTDescr d in tweens) d.cancelled = true;
        tweens.Clear();
    }

    public static bool isTweening(GameObject gameObject)
    {
        if (gameObject == null) return false;
        Transform t = gameObject.transform;
        return tweens.Exists(d => d.trans == t);
    }

    public static bool isTweening(int uniqueId) { return tweens.Exists(d => d.id == uniqueId); }

    public static void pause(GameObject gameObject) { foreach (LTDescr d in Of(gameObject)) d.pause(); }
    public static void resume(GameObject gameObject) { foreach (LTDescr d in Of(gameObject)) d.resume(); }

    /// <summary>Tweens still running, for a host to inspect.</summary>
    public static int tweensRunning { get { return tweens.Count; } }

    /// <summary>Advances every tween by dt seconds; the driver calls it each frame.</summary>
    public static void update(float dt)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.cancelled) continue;
            if (d.hasTarget && d.trans == null) { Remove(d); continue; }
            if (d.isPaused) continue;
            if (!d.Advance(dt)) continue;
            Remove(d);
            d.Complete();
        }
    }

    private void Update()
    {
        if (driver != this) return;
        update(Time.deltaTime);
    }

    private static LTDescr To(LTDescr.Kind kind, GameObject gameObject, Vector3 to, float time)
    {
        LTDescr d = Add(kind, gameObject, time);
        d.to = to;
        return d;
    }

    private static LTDescr Add(LTDescr.Kind kind, GameObject gameObject, float time)
    {
        if (driver == null)
        {
            // A lost driver (the world was reset) takes its stale tweens with it.
            foreach (LTDescr old in tweens) old.cancelled = true;
            tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            driver = go.AddComponent<LeanTween>();
            DontDestroyOnLoad(go);
        }
        LTDescr d = new LTDescr(++lastId, kind, gameObject, time);
        tweens.Add(d);
        return d;
    }

    private static void Remove(LTDescr d)
    {
        d.cancelled = true;
        tweens.Remove(d);
    }

    private static List<LTDescr> Of(GameObject gameObject)
    {
        Transform t = gameObject != null ? gameObject.transform : null;
        return tweens.FindAll(d => t != null && d.trans == t);
    }
}
