using UnityEngine;

/// <summary>
/// Fading for scenario 8's main animation (on "[GameManager]"): the same screen fade, and IsEnd
/// tells when the fade begun last is over. Like Fading, BeginFade starts from a covered screen, so
/// fading out (1) is over at once and fading in (-1) takes 1 / fadeSpeed seconds.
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
}
