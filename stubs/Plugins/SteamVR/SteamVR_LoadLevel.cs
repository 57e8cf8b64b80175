// Stand-in for SteamVR's SteamVR_LoadLevel (SteamVR plug-in): Trigger() loads levelName through
// SceneManager, with no fade, loading screen or compositor work.
using UnityEngine;
using UnityEngine.SceneManagement;

public class SteamVR_LoadLevel : MonoBehaviour
{
    public string levelName;
    public bool autoTriggerOnEnable = false;
    public float fadeOutTime = 0.5f;
    public float fadeInTime = 0.5f;

    /// <summary>The level of the last Trigger, for a host to read.</summary>
    public static string lastLevelName;

    protected virtual void OnEnable()
    {
        if (autoTriggerOnEnable) Trigger();
    }

    /// <summary>Loads levelName (the switch happens at the end of the frame); nothing when it is empty.</summary>
    public void Trigger()
    {
        if (string.IsNullOrEmpty(levelName)) return;
        lastLevelName = levelName;
        SceneManager.LoadScene(levelName);
    }

    /// <summary>Loads a level without a component in the scene.</summary>
    public static void Begin(string levelName)
    {
        lastLevelName = levelName;
        SceneManager.LoadScene(levelName);
    }
}
