// Stand-in for the LeanTween tweening plug-in: the ease and loop types, and the ease formulas
// (Robert Penner's equations) for the eases listed here.

public enum LeanTweenType
{
    linear,
    easeOutBack,
    once, clamp, pingPong
}

internal static class LeanEase
{
    const float Back = 1.70158f;

    /// <summary>Eased progress for t in 0..1. Loop types given as an ease count as linear.</summary>
    public static float Apply(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeOutBack: { float u = t - 1f; return u * u * ((Back + 1f) * u + Back) + 1f; }
            default: return t;
        }
    }
}
