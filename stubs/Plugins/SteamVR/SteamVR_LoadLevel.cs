// Stand-in for SteamVR's SteamVR_LoadLevel (SteamVR plug-in): Trigger() loads levelName through
// SceneManager, with no fade, loading screen or compositor work.
using UnityEngine;
using UnityEngine.SceneManagement;

public class SteamVR_LoadLevel : MonoBehaviour
{
    public string levelName;

    /// <summary>The level of the last Trigger, for a host to read.</summary>
    public static string lastLevelName;

    /// <summary>Loads levelName (the switch happens at the end of the frame); nothing when it is empty.</summary>
    public void Trigger()
    {
        if (string.IsNullOrEmpty(levelName)) return;
        lastLevelName = levelName;
        SceneManager.LoadScene(levelName);
    }
}
