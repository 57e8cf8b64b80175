// Stand-in for SteamVR's SteamVR_Fade (SteamVR plug-in): records the requested view fade (target
// colour) and counts the requests, as plain state; nothing is drawn.
using UnityEngine;

public static class SteamVR_Fade
{
    public static Color targetColor = Color.clear;
    public static int fadeCount;

    public static void Start(Color newColor, float fadeDuration)
    {
        targetColor = newColor;
        fadeCount++;
    }
}
