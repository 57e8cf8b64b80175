// Stand-in for the LeanTween tweening plug-in: LTDescr, one running tween and its settings
// (ease, loops, callbacks). LeanTween's driver advances it each frame.
using System;
using UnityEngine;

public class LTDescr
{
    internal enum Kind { ValueVector2, Move, Scale, Rotate, RotateAround, RotateAroundLocal }

    internal Kind kind;
    internal Vector3 from, to, axis;
    internal Quaternion startRotation;
    internal bool started, cancelled, hasTarget;
    internal int direction = 1;

    public Transform trans;
    public float time;
    public float passed;
    public LeanTweenType tweenType = LeanTweenType.linear;
    public LeanTweenType loopType = LeanTweenType.once;
    /// <summary>Cycles left: 0 plays once, -1 repeats for ever.</summary>
    public int loopCount;

    internal Action<Vector2> onUpdateVector2;
    internal Action onComplete;

    internal LTDescr(Kind kind, GameObject target, float time)
    {
        this.kind = kind;
        hasTarget = !ReferenceEquals(target, null);
        trans = target != null ? target.transform : null;
        this.time = time;
    }

    public LTDescr setEase(LeanTweenType easeType) { tweenType = easeType; return this; }

    public LTDescr setLoopPingPong() { loopType = LeanTweenType.pingPong; if (loopCount == 0) loopCount = -1; return this; }

    /// <summary>Plays the tween that many times (-1 for ever), restarting from the start each time.</summary>
    public LTDescr setRepeat(int repeat)
    {
        loopCount = repeat;
        if (loopType == LeanTweenType.once && (repeat > 1 || repeat < 0)) loopType = LeanTweenType.clamp;
        return this;
    }

    public LTDescr setOnUpdate(Action<Vector2> onUpdate) { onUpdateVector2 = onUpdate; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    /// <summary>Advances by dt seconds; true when the tween has finished.</summary>
    internal bool Advance(float dt)
    {
        if (!started)
        {
            started = true;
            Begin();
        }
        passed += dt;
        float ratio = time <= 0f ? 1f : Mathf.Clamp01(passed / time);
        Apply(LeanEase.Apply(tweenType, direction > 0 ? ratio : 1f - ratio));
        if (ratio < 1f) return false;

        if (loopType == LeanTweenType.once || loopCount == 0) return true;
        if (loopType == LeanTweenType.pingPong)
        {
            direction = -direction;
            if (direction > 0 && loopCount > 0 && --loopCount == 0) return true;
        }
        else if (loopCount > 0 && --loopCount == 0) return true;
        passed = time > 0f ? Mathf.Min(passed - time, time) : 0f;
        return false;
    }

    /// <summary>Reads the start value from the target when the tween starts.</summary>
    private void Begin()
    {
        switch (kind)
        {
            case Kind.Move: from = trans.position; break;
            case Kind.Scale: from = trans.localScale; break;
            case Kind.Rotate: from = trans.eulerAngles; to = Closest(from, to); break;
            case Kind.RotateAround: startRotation = trans.rotation; break;
            case Kind.RotateAroundLocal: startRotation = trans.localRotation; break;
        }
    }

    private void Apply(float e)
    {
        Vector3 v = from + (to - from) * e;
        switch (kind)
        {
            case Kind.ValueVector2: if (onUpdateVector2 != null) onUpdateVector2(new Vector2(v.x, v.y)); break;
            case Kind.Move: trans.position = v; break;
            case Kind.Scale: trans.localScale = v; break;
            case Kind.Rotate: trans.eulerAngles = v; break;
            case Kind.RotateAround: trans.rotation = Quaternion.AngleAxis(v.x, axis) * startRotation; break;
            case Kind.RotateAroundLocal: trans.localRotation = startRotation * Quaternion.AngleAxis(v.x, axis); break;
        }
    }

    /// <summary>Target angles moved by whole turns so each axis turns the short way (at most 180°).</summary>
    private static Vector3 Closest(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + Delta(a.x, b.x), a.y + Delta(a.y, b.y), a.z + Delta(a.z, b.z));
    }

    private static float Delta(float a, float b)
    {
        return ((b - a) % 360f + 540f) % 360f - 180f;
    }

    internal void Complete()
    {
        if (onComplete != null) onComplete();
    }
}
