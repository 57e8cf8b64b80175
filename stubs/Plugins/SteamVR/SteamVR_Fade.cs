// Stand-in for SteamVR's SteamVR_Fade (SteamVR plug-in): records the requested view fade (target
// colour and duration) as plain state; nothing is drawn.
using UnityEngine;

public static class SteamVR_Fade
{
    public static Color targetColor = Color.clear;
    public static float duration;
    public static int fadeCount;

    public static void Start(Color newColor, float fadeDuration, bool fadeOverlay = false)
    {
        targetColor = newColor;
        duration = fadeDuration;
        fadeCount++;
    }

    public static void View(Color newColor, float fadeDuration)
    {
        Start(newColor, fadeDuration);
    }
}
