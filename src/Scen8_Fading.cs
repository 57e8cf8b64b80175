using UnityEngine;

/// <summary>
/// Fading for scenario 8's main animation (on "[GameManager]"): the same screen fade, and IsEnd
/// tells when the fade begun last is over. Like Fading, BeginFade starts from a covered screen, so
/// fading out (1) is over at once and fading in (-1) takes 1 / fadeSpeed seconds.
/// </summary>
public class Scen8_Fading : Fading
{
    private float fadeAlpha = 1.0f;
    private int fadeDirection = -1;

    /// <summary>
    /// True once the screen is fully covered (fading out) or fully clear (fading in).
    /// </summary>
    public bool IsEnd
    {
        get { return fadeDirection > 0 ? fadeAlpha >= 1f : fadeAlpha <= 0f; }
    }

    public new float BeginFade(int direction)
    {
        fadeDirection = direction;
        fadeAlpha = 1f;
        return base.BeginFade(direction);
    }

    void Update()
    {
        // Follows the overlay's alpha as Fading moves it: fadeDirection × fadeSpeed a second.
        fadeAlpha = Mathf.Clamp01(fadeAlpha + fadeDirection * fadeSpeed * Time.deltaTime);
    }
}
