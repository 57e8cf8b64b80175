using UnityEngine;

/// <summary>
/// Fading for scenario 8's main animation (on "[GameManager]"): the same screen fade, and IsEnd
/// tells when the fade begun last is over. Unlike Fading, BeginFade keeps the current alpha, so
/// fading out (1) darkens from it over up to 1 / fadeSpeed seconds and fading in (-1) clears it.
/// </summary>
public class Scen8_Fading : Fading
{
    /// <summary>
    /// True once the screen is fully covered (fading out) or fully clear (fading in).
    /// </summary>
    public bool IsEnd
    {
        get { return fadeDir > 0 ? alpha >= 1f : alpha <= 0f; }
    }

    /// <summary>
    /// Sets the direction from the current alpha and returns fadeSpeed to the caller.
    /// </summary>
    public new float BeginFade(int direction)
    {
        fadeDir = direction;
        return fadeSpeed;
    }
}
