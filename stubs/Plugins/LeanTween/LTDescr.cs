// Stand-in for the LeanTween tweening plug-in: LTDescr, one running tween and its settings
// (ease, delay, loops, callbacks). LeanTween's driver advances it each frame.
using System;
using UnityEngine;

public class LTDescr
{
    internal enum Kind { Value, ValueVector2, ValueVector3, ValueColor, Move, MoveLocal, Scale, Rotate, RotateLocal, RotateAround, RotateAroundLocal }

    internal Kind kind;
    internal Vector3 from, to, axis;
    internal Color fromColor, toColor;
    internal Quaternion startRotation;
    internal bool started, cancelled, hasTarget;
    internal int direction = 1;

    private readonly int _id;

    public Transform trans;
    public float time;
    public float delay;
    public float passed;
    public LeanTweenType tweenType = LeanTweenType.linear;
    public LeanTweenType loopType = LeanTweenType.once;
    /// <summary>Cycles left: 0 plays once, -1 repeats for ever.</summary>
    public int loopCount;
    public bool isPaused;

    internal Action<float> onUpdateFloat;
    internal Action<Vector2> onUpdateVector2;
    internal Action<Vector3> onUpdateVector3;
    internal Action<Color> onUpdateColor;
    internal Action onComplete;
    internal Action<object> onCompleteObject;
    internal object onCompleteParam;
    internal Action onStart;

    internal LTDescr(int id, Kind kind, GameObject target, float time)
    {
        _id = id;
        this.kind = kind;
        hasTarget = !ReferenceEquals(target, null);
        trans = target != null ? target.transform : null;
        this.time = time;
    }

    public int id { get { return _id; } }
    public int uniqueId { get { return _id; } }
    public bool toggle { get { return !cancelled; } }

    public LTDescr setEase(LeanTweenType easeType) { tweenType = easeType; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setTime(float time) { this.time = time; return this; }

    public LTDescr setLoopOnce() { loopType = LeanTweenType.once; loopCount = 0; return this; }
    public LTDescr setLoopClamp() { loopType = LeanTweenType.clamp; if (loopCount == 0) loopCount = -1; return this; }
    public LTDescr setLoopClamp(int loops) { loopType = LeanTweenType.clamp; loopCount = loops; return this; }
    public LTDescr setLoopPingPong() { loopType = LeanTweenType.pingPong; if (loopCount == 0) loopCount = -1; return this; }
    /// <summary>Ping-pong for that many round trips (there and back), -1 for ever.</summary>
    public LTDescr setLoopPingPong(int loops) { loopType = LeanTweenType.pingPong; loopCount = loops == 0 ? -1 : loops; return this; }

    /// <summary>Plays the tween that many times (-1 for ever), restarting from the start each time.</summary>
    public LTDescr setRepeat(int repeat)
    {
        loopCount = repeat;
        if (loopType == LeanTweenType.once && (repeat > 1 || repeat < 0)) loopType = LeanTweenType.clamp;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Vector2> onUpdate) { onUpdateVector2 = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Vector3> onUpdate) { onUpdateVector3 = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObject = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam) { onCompleteObject = onComplete; this.onCompleteParam = onCompleteParam; return this; }
    public LTDescr setOnCompleteParam(object onCompleteParam) { this.onCompleteParam = onCompleteParam; return this; }
    public LTDescr setOnStart(Action onStart) { this.onStart = onStart; return this; }

    public LTDescr pause() { isPaused = true; return this; }
    public LTDescr resume() { isPaused = false; return this; }

    /// <summary>Advances by dt seconds; true when the tween has finished.</summary>
    internal bool Advance(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return false;
            dt = -delay;
            delay = 0f;
        }
        if (!started)
        {
            started = true;
            Begin();
            if (onStart != null) onStart();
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

    /// <summary>Reads the start value from the target when the tween starts (after its delay).</summary>
    private void Begin()
    {
        switch (kind)
        {
            case Kind.Move: from = trans.position; break;
            case Kind.MoveLocal: from = trans.localPosition; break;
            case Kind.Scale: from = trans.localScale; break;
            case Kind.Rotate: from = trans.eulerAngles; to = Closest(from, to); break;
            case Kind.RotateLocal: from = trans.localEulerAngles; to = Closest(from, to); break;
            case Kind.RotateAround: startRotation = trans.rotation; break;
            case Kind.RotateAroundLocal: startRotation = trans.localRotation; break;
        }
    }

    private void Apply(float e)
    {
        Vector3 v = from + (to - from) * e;
        switch (kind)
        {
            case Kind.Value: if (onUpdateFloat != null) onUpdateFloat(v.x); break;
            case Kind.ValueVector2: if (onUpdateVector2 != null) onUpdateVector2(new Vector2(v.x, v.y)); break;
            case Kind.ValueVector3: if (onUpdateVector3 != null) onUpdateVector3(v); break;
            case Kind.ValueColor:
                if (onUpdateColor != null)
                    onUpdateColor(new Color(fromColor.r + (toColor.r - fromColor.r) * e, fromColor.g + (toColor.g - fromColor.g) * e,
                        fromColor.b + (toColor.b - fromColor.b) * e, fromColor.a + (toColor.a - fromColor.a) * e));
                break;
            case Kind.Move: trans.position = v; break;
            case Kind.MoveLocal: trans.localPosition = v; break;
            case Kind.Scale: trans.localScale = v; break;
            case Kind.Rotate: trans.eulerAngles = v; break;
            case Kind.RotateLocal: trans.localEulerAngles = v; break;
            case Kind.RotateAround: trans.rotation = Quaternion.AngleAxis(v.x, axis) * startRotation; break;
            case Kind.RotateAroundLocal: trans.localRotation = startRotation * Quaternion.AngleAxis(v.x, axis); break;
        }
        if (kind >= Kind.Move)
        {
            if (onUpdateFloat != null) onUpdateFloat(e);
            if (onUpdateVector3 != null) onUpdateVector3(v);
        }
    }

    /// <summary>Target angles moved by whole turns so each axis turns the short way (at most 180°).</summary>
    private static Vector3 Closest(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + Delta(a.x, b.x), a.y + Delta(a.y, b.y), a.z + Delta(a.z, b.z));
    }

    private static float Delta(float a, float b)
    {
        float d = ((b - a) % 360f + 540f) % 360f - 180f;
        return d;
    }

    internal void Complete()
    {
        if (onComplete != null) onComplete();
        if (onCompleteObject != null) onCompleteObject(onCompleteParam);
    }
}
