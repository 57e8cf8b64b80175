// Stand-in for the LeanTween tweening plug-in: the static API the scripts call. Tweens really run over
// frames: a hidden driver object ("~LeanTween", kept across scene loads, made on first use) advances
// them in its Update with Time.deltaTime. A tween whose object is destroyed is dropped.
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    private static LeanTween driver;
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr value(GameObject gameObject, Vector2 from, Vector2 to, float time)
    {
        LTDescr d = Add(LTDescr.Kind.ValueVector2, gameObject, time);
        d.from = new Vector3(from.x, from.y, 0f);
        d.to = new Vector3(to.x, to.y, 0f);
        return d;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return To(LTDescr.Kind.Move, gameObject, to, time); }
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return To(LTDescr.Kind.Scale, gameObject, to, time); }
    /// <summary>Turns to the given Euler angles, each axis the short way.</summary>
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) { return To(LTDescr.Kind.Rotate, gameObject, to, time); }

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

    /// <summary>Advances every tween by dt seconds; the driver calls it each frame.</summary>
    public static void update(float dt)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.cancelled) continue;
            if (d.hasTarget && d.trans == null) { Remove(d); continue; }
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
        LTDescr d = new LTDescr(kind, gameObject, time);
        tweens.Add(d);
        return d;
    }

    private static void Remove(LTDescr d)
    {
        d.cancelled = true;
        tweens.Remove(d);
    }
}
